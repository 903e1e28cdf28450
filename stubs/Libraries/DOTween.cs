// Stand-in for the DOTween library (DG.Tweening): tweens that really move a Transform frame by frame,
// run by the frame loop, on scaled time unless SetUpdate(true).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InOutQuart }

    public class Tween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private readonly Transform target;
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 end;
        private readonly float duration;
        private Vector3 start;
        private float elapsed, delay;
        private bool begun, unscaled;
        /// <summary>
        /// Without SetEase this stub tweens linearly, while DOTween's default ease is OutQuad.
        /// </summary>
        private Ease ease;
        private TweenCallback onComplete;

        internal Tween(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            tweens.Add(this);
        }

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }

        internal static void UpdateAll(float unscaledDelta)
        {
            foreach (Tween t in tweens.ToList())
                if (!t.Advance(t.unscaled ? unscaledDelta : Time.deltaTime)) tweens.Remove(t);
        }

        private bool Advance(float dt)
        {
            if (!target) return false;
            if (delay > 0) { delay -= dt; return true; }
            if (!begun) { begun = true; start = getter(); }
            elapsed += dt;
            float p = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            if (ease == Ease.InOutQuart) p = p < 0.5f ? 8 * p * p * p * p : 1 - (float)Math.Pow(-2 * p + 2, 4) / 2;
            setter(start + (end - start) * p);
            if (elapsed < duration) return true;
            if (onComplete != null) onComplete();
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScaleY(this Transform t, float endValue, float duration)
        {
            // This stub fixes x and z at creation and writes them back every frame. DOTween limits
            // DOScaleY to the y axis, so it leaves x and z alone.
            return new Tween(t, () => t.localScale, v => t.localScale = v, new Vector3(t.localScale.x, endValue, t.localScale.z), duration);
        }

        /// <summary>
        /// This method and the two below ignore snapping, unlike DOTween, which rounds the tweened
        /// values to whole numbers when it is true.
        /// </summary>
        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return new Tween(t, () => t.localPosition, v => t.localPosition = v, new Vector3(endValue, t.localPosition.y, t.localPosition.z), duration);
        }

        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return new Tween(t, () => t.localPosition, v => t.localPosition = v, new Vector3(t.localPosition.x, endValue, t.localPosition.z), duration);
        }

        public static Tween DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tween(t, () => t.position, v => t.position = v, endValue, duration);
        }
    }
}
