// Stand-in for DG.Tweening's TweenSettingsExtensions: chained settings of a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // loops -1 repeats forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loop_type = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // Runs after the last loop.
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.on_complete = action;
            return t;
        }

        // true: unscaled time, so the tween also runs while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }
    }
}
