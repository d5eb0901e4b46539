// Stand-in for DG.Tweening's DOTween: the running tweens, advanced after each frame's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, Action begin, Action<float> apply, float duration)
        {
            // Hooked again on each new tween, in case Engine.Reset dropped the subscription.
            Engine.OnUpdate -= Update;
            Engine.OnUpdate += Update;
            Tweener t = new Tweener { target = target, begin = begin, apply = apply, duration = duration };
            tweens.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                bool alive = false;
                try { alive = t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                finally { if (!alive) tweens.Remove(t); }   // a tween that throws is dropped too
            }
        }

        // Kills the tweens of that target; returns how many.
        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    tweens.Remove(t);
                    count++;
                }
            return count;
        }
    }
}
