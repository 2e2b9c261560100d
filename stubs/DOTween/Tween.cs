// Stand-in for DOTween (DG.Tweening), not the real library: Tween / Tweener / TweenerCore and the chained
// settings. A tween takes its start value when it first runs (the frame after it is made, or later when
// delayed), then moves to its end value over its duration, eased; speed-based means duration = distance / speed.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>This tween's own speed factor, multiplied with DOTween.timeScale.</summary>
        public float timeScale = 1f;
        public object target;
        public object id;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool speedBased;
        internal bool unscaled;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;

        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        float position;
        float delayDone;

        internal abstract void Startup();
        internal abstract void Apply(float easedT);

        internal void Advance(float deltaTime)
        {
            if (!playing || completed) return;
            float d = deltaTime * timeScale * DOTween.timeScale;
            if (delayDone < delay)
            {
                delayDone += d;
                if (delayDone < delay) return;
                d = delayDone - delay;
            }
            if (!started) Begin();
            if (!active) return;
            position += d;
            if (loops >= 0 && (duration <= 0f || position >= duration * loops))
            {
                Complete();
                return;
            }
            float loopPos = duration <= 0f ? 0f : position % duration;
            int loopIndex = duration <= 0f ? 0 : (int)(position / duration);
            float t = duration <= 0f ? 1f : loopPos / duration;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = 1f - t;
            Apply(DOTween.Evaluate(ease, t));
            onUpdate?.Invoke();
        }

        void Begin()
        {
            started = true;
            Startup();
            onStart?.Invoke();
        }

        /// <summary>Jumps to the end value and runs OnComplete (then kills the tween when autoKill).</summary>
        public void Complete()
        {
            if (!active || completed) return;
            if (!started) Begin();
            completed = true;
            bool backAtStart = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            Apply(DOTween.Evaluate(ease, backAtStart ? 0f : 1f));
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
            onKill?.Invoke();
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

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>isIndependentUpdate: run on unscaled time (ignores Time.timeScale).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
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
