// Stand-in for DG.Tweening's shortcut extensions (DOScale, DOFade...) on the targets the scripts tween.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, () => from = target.localScale, p => target.localScale = from + (endValue - from) * p, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, Vector3.one * endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, () => from = target.localPosition.x, p =>
            {
                Vector3 v = target.localPosition;
                v.x = from + (endValue - from) * p;
                target.localPosition = v;
            }, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, () => from = target.localPosition.y, p =>
            {
                Vector3 v = target.localPosition;
                v.y = from + (endValue - from) * p;
                target.localPosition = v;
            }, duration);
        }

        // LocalAxisAdd: turns by endValue (degrees, any size) around the local axes.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion from = Quaternion.identity;
            return DOTween.Add(target, () => from = target.localRotation, p => target.localRotation = from * Quaternion.Euler(endValue * p), duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, () => from = target.color.a, p =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * p;
                target.color = c;
            }, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, () => from = target.alpha, p => target.alpha = from + (endValue - from) * p, duration);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, () => from = target.volume, p => target.volume = from + (endValue - from) * p, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, () => from = target.fillAmount, p => target.fillAmount = from + (endValue - from) * p, duration);
        }

        // Kills the tweens of this target; with complete, they jump to their end first.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
