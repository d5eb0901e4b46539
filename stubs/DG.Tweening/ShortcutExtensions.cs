// Stand-in for DG.Tweening's shortcut extensions (DOScale, DOFade...) on the targets the scripts tween.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Tweens one number of the target from its value when the tween starts to endValue.
        static Tweener To(UnityEngine.Object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, () => from = get(), p => set(from + (endValue - from) * p), duration);
        }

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
            return To(target, () => target.localPosition.x, x =>
            {
                Vector3 v = target.localPosition;
                v.x = x;
                target.localPosition = v;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.y, y =>
            {
                Vector3 v = target.localPosition;
                v.y = y;
                target.localPosition = v;
            }, endValue, duration);
        }

        // LocalAxisAdd: turns by endValue (degrees, any size) around the local axes.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion from = Quaternion.identity;
            // mode is not read: every call turns by endValue around the local axes, as DOTween
            // does for LocalAxisAdd, the only mode this stub defines.
            return DOTween.Add(target, () => from = target.localRotation, p => target.localRotation = from * Quaternion.Euler(endValue * p), duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return To(target, () => target.volume, v => target.volume = v, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return To(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);
        }

        // Kills the tweens of this target; with complete, they jump to their end first.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
