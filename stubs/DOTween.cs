// Stand-in for the DOTween asset (DG.Tweening): the tweens that the scripts start, each moving its
// target frame by frame over game time and ending exactly at the end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, LocalAxisAdd }

    public class Tweener
    {
        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            float elapsed = 0f;
            Action tick = null;
            tick = () =>
            {
                if (!target) { Engine.tickers.Remove(tick); return; }
                elapsed += Time.deltaTime;
                // The progress here is linear in time, while DOTween eases with OutQuad by
                // default.
                float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
                apply(t);
                if (t >= 1f) Engine.tickers.Remove(tick);
            };
            Engine.tickers.Add(tick);
        }
    }

    public static class DOTween
    {
        /// <summary>
        /// Does nothing here; DOTween's Init sets up its manager and settings.
        /// </summary>
        public static void Init() { }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localPosition;
            return new Tweener(target, duration, t => target.localPosition = t >= 1f ? endValue : Vector3.Lerp(from, endValue, t));
        }

        /// <summary>Fast turns to the end angles; LocalAxisAdd adds the angles to the local rotation.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var from = target.localRotation;
            var to = Quaternion.Euler(endValue);
            if (mode == RotateMode.LocalAxisAdd)
                return new Tweener(target, duration, t => target.localRotation = from * Quaternion.Euler(endValue * t));
            return new Tweener(target, duration, t => target.localRotation = t >= 1f ? to : Quaternion.Slerp(from, to, t));
        }

        public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration, bool snapping = false)
        {
            var from = target.position;
            return new Tweener(target, duration, t =>
            {
                var p = t >= 1f ? endValue : Vector3.Lerp(from, endValue, t);
                // The stub sets position directly; DOTween's Rigidbody move calls MovePosition.
                target.position = snapping ? new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z)) : p;
            });
        }
    }
}
