// Stand-in for DOTween (DG.Tweening), not the real library: the static DOTween class, the enums and
// delegates the project names. Tweens are advanced once per frame by EngineHost (TickLibraries).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, OutFlash
    }


    /// <summary>Only straight segments between the waypoints are made.</summary>
    public enum PathType { Linear }

    /// <summary>How a path would orient the object; paths here never rotate it.</summary>
    public enum PathMode { Ignore, Full3D }

    /// <summary>Global tween settings and the list of running tweens.</summary>
    public static class DOTween
    {
        public static float timeScale = 1f;
        public static bool defaultAutoKill = true;
        public static Ease defaultEaseType = Ease.OutQuad;

        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration)
        {
            return Core.Tweens.Make(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => Math.Abs(b - a));
        }

        public static Tweener To(Core.DOGetter<int> getter, Core.DOSetter<int> setter, int endValue, float duration)
        {
            return Core.Tweens.Make(null, getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * t), (a, b) => Math.Abs(b - a));
        }

        /// <summary>Kills the tweens whose target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (t.active && Equals(t.target, targetOrId))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        /// <summary>Host side: advances every running tween by one frame.</summary>
        internal static void Tick()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.Kill(false);
                    continue;
                }
                t.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }

        /// <summary>Host side: drops every tween without callbacks.</summary>
        internal static void Clear()
        {
            foreach (var t in tweens) t.active = false;
            tweens.Clear();
            timeScale = 1f;
            defaultAutoKill = true;
            defaultEaseType = Ease.OutQuad;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(Math.PI * t)) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: return 1f - Evaluate(Ease.InBack, 1f - t);
                case Ease.InOutBack: return t < 0.5f ? Evaluate(Ease.InBack, 2f * t) / 2f : 0.5f + Evaluate(Ease.OutBack, 2f * t - 1f) / 2f;
                case Ease.OutBounce: return Bounce(t);
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
                case Ease.OutFlash:
                    // Heads for the end while flickering back and forth twice, the swings dying out.
                    return 1f - (1f - t) * (1f - t) * Math.Abs((float)Math.Cos(2 * Math.PI * t));
                default: return Evaluate(Ease.OutQuad, t);
            }
        }

        // A ball dropped from 1 that hits the floor at t = 1/2.75 and bounces three times, each lower.
        static float Bounce(float t)
        {
            const float k = 7.5625f, w = 2.75f;
            if (t < 1f / w) return k * t * t;
            if (t < 2f / w) { t -= 1.5f / w; return k * t * t + 0.75f; }
            if (t < 2.5f / w) { t -= 2.25f / w; return k * t * t + 0.9375f; }
            t -= 2.625f / w;
            return k * t * t + 0.984375f;
        }
    }
}
