// Stand-in for DOTween (DG.Tweening), not the real library: Tween / Tweener / TweenerCore and the chained
// settings. A tween takes its start value when it first runs (the frame after it is made), then moves to its end value over its duration, eased; speed-based means duration = distance / speed.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>This tween's own speed factor, multiplied with DOTween.timeScale.</summary>
        public float timeScale = 1f;
        public object target;

        internal float duration;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool speedBased;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal TweenCallback onUpdate, onComplete;

        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        float position;

        internal abstract void Startup();
        internal abstract void Apply(float easedT);

        internal void Advance(float deltaTime)
        {
            if (!playing || completed) return;
            if (!started) Begin();
            if (!active) return;
            position += deltaTime * timeScale * DOTween.timeScale;
            if (duration <= 0f || position >= duration)
            {
                Complete();
                return;
            }
            Apply(DOTween.Evaluate(ease, position / duration));
            onUpdate?.Invoke();
        }

        void Begin()
        {
            started = true;
            Startup();
        }

        /// <summary>Jumps to the end value and runs OnComplete (then kills the tween when autoKill).</summary>
        public void Complete()
        {
            if (!active || completed) return;
            if (!started) Begin();
            completed = true;
            Apply(DOTween.Evaluate(ease, 1f));
            onUpdate?.Invoke();
            onComplete?.Invoke();
            if (autoKill) Kill(false);
            else playing = false;
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            if (!active) return;
            active = false;
            playing = false;
        }

        public void Pause() { playing = false; }

        public void Play() { if (active) playing = true; }

        public bool IsActive() { return active; }

        public bool IsPlaying() { return active && playing && !completed; }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>Chained settings, as DOTween's extension methods.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>The duration given when the tween was made is read as a speed (units per second).</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tween of a T1 value read by getter and written by setter; T2 is how the end value is held.</summary>
    public class TweenerCore<T1, T2, TOptions> : Tweener
    {
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        public T2 startValue;
        public T2 endValue;
        public TOptions plugOptions;

        internal Action<TweenerCore<T1, T2, TOptions>> onStartup;
        internal Func<TweenerCore<T1, T2, TOptions>, float, T1> evaluate;
        internal Func<TweenerCore<T1, T2, TOptions>, float> distance;

        internal override void Startup()
        {
            onStartup(this);
            if (speedBased)
            {
                float speed = duration;
                duration = speed <= 0f ? 0f : distance(this) / speed;
            }
        }

        internal override void Apply(float easedT)
        {
            setter(evaluate(this, easedT));
        }
    }

    /// <summary>Makes the plain value tweens (start value from the getter, unclamped lerp to the end).</summary>
    internal static class Tweens
    {
        internal static TweenerCore<T, T, Plugins.Options.NoOptions> Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter,
            T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, float> distance)
        {
            var t = new TweenerCore<T, T, Plugins.Options.NoOptions>
            {
                target = target,
                getter = getter,
                setter = setter,
                endValue = endValue,
                duration = duration,
                onStartup = tw => tw.startValue = tw.getter(),
                evaluate = (tw, e) => lerp(tw.startValue, tw.endValue, e),
                distance = tw => distance(tw.startValue, tw.endValue),
            };
            DOTween.tweens.Add(t);
            return t;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }

    public struct PathOptions
    {
        public PathMode mode;
    }
}
