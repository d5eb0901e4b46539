// Stand-in for DG.Tweening's Tween and Tweener: one value animated over time on the frame loop.
using System;

namespace DG.Tweening
{
    public class Tween
    {
        internal UnityEngine.Object target;
        internal Action begin;            // reads the start value when the tween starts
        internal Action<float> apply;     // sets the value at eased progress p (0 = start, 1 = end)
        internal float duration;
        internal int loops = 1;           // -1: forever
        internal LoopType loop_type;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal TweenCallback on_complete;
        internal bool active = true;
        float elapsed;
        bool started;

        // Advances by dt seconds; false when the tween is over.
        internal bool Step(float dt)
        {
            if (!active)
                return false;
            if (target == null)
            {
                active = false;
                return false;
            }
            Start();
            elapsed += dt;
            int loop = duration > 0f ? (int)(elapsed / duration) : 0;
            bool finished = duration <= 0f || (loops >= 0 && loop >= Math.Max(loops, 1));
            float pos;
            if (finished)
            {
                loop = Math.Max(loops, 1) - 1;
                pos = 1f;
            }
            else
                pos = (elapsed - loop * duration) / duration;
            if (loop_type == LoopType.Yoyo && loop % 2 == 1)
                pos = 1f - pos;
            apply(Evaluate(ease, pos));
            if (finished)
                Finish();
            return active;
        }

        void Start()
        {
            if (started)
                return;
            started = true;
            begin();
        }

        void Finish()
        {
            active = false;
            if (on_complete != null)
                on_complete();
        }

        // Stops the tween; with complete, it first jumps to its end value and runs OnComplete.
        public void Kill(bool complete = false)
        {
            if (!active)
                return;
            if (complete && target != null)
            {
                Start();
                apply(loop_type == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
                Finish();
            }
            active = false;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuart: return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween { }
}
