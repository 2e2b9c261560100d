// Stand-in for Unity's animation types (UnityEngine: Animator, AnimationClip, Animation, AnimationCurve), not the real engine.
// Nothing is animated: calls are recorded, the current state's time advances with the frames and its clip's events are sent.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A clip event: at its time the animator's object gets the named call, with the int when the method takes one.</summary>
    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public int intParameter { get; set; }
    }

    /// <summary>A clip with a name, a length, looping and events (settable here so scene builders can describe their clips).</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
        public bool isLooping { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public float averageDuration => length;
        public AnimationClip() { name = ""; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        /// <summary>The length of the controller's clip named like the state (0 when there is none).</summary>
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    /// <summary>Records Play/SetTrigger/SetBool/SetFloat/SetInteger; a trigger plays the controller's clip of its name, if any.
    /// The state last played is current; while enabled its time advances and the events of its clip that it passes are sent.</summary>
    public class Animator : Behaviour
    {
        /// <summary>Every state name passed to Play, in order.</summary>
        [NonSerialized] public List<string> Played = new List<string>();
        /// <summary>Triggers set and not reset since, in the order set (nothing consumes them here).</summary>
        [NonSerialized] public List<string> Triggers = new List<string>();
        [NonSerialized] public Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        [NonSerialized] public Dictionary<string, float> Floats = new Dictionary<string, float>();
        [NonSerialized] public Dictionary<string, int> Integers = new Dictionary<string, int>();
        [NonSerialized] string state;
        [NonSerialized] float stateTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        internal override void OnAddedInternal() => EngineHost.AddTicker(this);
        internal override void TickInternal()
        {
            if (!enabled) return;
            float from = stateTime;
            stateTime += Time.deltaTime * speed;
            AnimationClip clip = Clip(Current);
            if (clip == null) return;
            foreach (AnimationEvent e in clip.events)
                for (float t = e.time; t < stateTime; t += clip.isLooping ? clip.length : float.PositiveInfinity)
                    if (t >= from) Send(e);
        }

        /// <summary>Like SendMessage: every MonoBehaviour here with a method of that name gets the call.</summary>
        void Send(AnimationEvent e)
        {
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = mb.GetType().GetMethod(e.functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                try { m?.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { e.intParameter } : null); }
                catch (TargetInvocationException x) { Debug.LogException(x.InnerException); }
            }
        }

        string Current => state ?? (runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0 ? runtimeAnimatorController.animationClips[0]?.name : null);

        AnimationClip Clip(string name)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && c.name == name) return c;
            return null;
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        /// <summary>Without a normalizedTime, playing the current state again changes nothing (as in Unity).</summary>
        public void Play(string stateName, int layer, float normalizedTime = float.NegativeInfinity)
        {
            Played.Add(stateName);
            if (stateName == state && float.IsNegativeInfinity(normalizedTime)) return;
            state = stateName;
            stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * (Clip(stateName)?.length ?? 0f);
        }

        /// <summary>The state last played (else the controller's first clip).</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string s = Current;
            float len = s == null ? 0f : Clip(s)?.length ?? 0f;
            return new AnimatorStateInfo { stateName = s, length = len, normalizedTime = len > 0 ? stateTime / len : 0f };
        }

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            if (Clip(name) != null) Play(name);
        }
        public void SetBool(string name, bool value) => Bools[name] = value;
        public bool GetBool(string name) => Bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => Floats[name] = value;
        public void SetInteger(string name, int value) => Integers[name] = value;
    }

    /// <summary>Legacy animation component: holds its clip.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>Keys (sorted by time) evaluated by cubic Hermite interpolation with their tangents, clamped outside.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
            int i = 0;
            while (time > keys[i + 1].time) i++;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * a.outTangent * dt + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * b.inTangent * dt;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
        }
    }
}
