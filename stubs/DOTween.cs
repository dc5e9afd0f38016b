// Stand-in for DOTween (DG.Tweening): the shortcuts the game calls, each moving its transform from
// where it is to the end value over the duration, on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360 }

    public enum LoopType { Yoyo }

    public enum Ease { Linear, InQuad, InOutQuad }

    public class Tween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        readonly Transform target;
        readonly Vector3 from, to;
        readonly float duration;
        readonly Action<Vector3> set;
        float elapsed;
        int loops = 1;
        bool yoyo;
        /// <summary>
        /// If it is never set, the ease stays Linear here, unlike DOTween's default of OutQuad.
        /// </summary>
        Ease ease;

        internal Tween(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.set = set;
            tweens.Add(this);
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            // DOTween treats a loop count of -1 as infinite, but here it ends the tween at its end
            // value on the next update.
            this.loops = loops;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.elapsed += deltaTime;
                bool done = tween.elapsed >= tween.duration * tween.loops || tween.target == null;
                if (done) tweens.Remove(tween);
                if (tween.target != null) tween.Apply(done);
            }
        }

        void Apply(bool done)
        {
            int loop = done ? loops - 1 : (int)(elapsed / duration);
            float p = done ? 1 : elapsed / duration - loop;
            if (yoyo && loop % 2 == 1) p = 1 - p;
            if (ease == Ease.InQuad) p = p * p;
            else if (ease == Ease.InOutQuad) p = p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
            set(from + (to - from) * p);
        }
    }

    public static class DOTweenShortcuts
    {
        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            Vector3 from = t.localPosition;
            return new Tween(t, from, new Vector3(from.x, endValue, from.z), duration, v => t.localPosition.y = v.y);
        }

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return new Tween(t, t.localPosition, endValue, duration, v => t.localPosition = v);
        }

        /// <summary>
        /// mode is ignored here, whereas DOTween's Fast mode would take the shortest rotation.
        /// </summary>
        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tween(t, t.rotation.eulerAngles, endValue, duration, v => t.rotation.eulerAngles = v);
        }
    }
}
