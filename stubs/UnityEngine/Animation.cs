// Stand-in for Unity's animation types (UnityEngine: Animator, AnimationClip, Animation, AnimationCurve), not the real engine.
// Nothing is animated: calls are recorded and state times advance with the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public class Motion : Object
    {
        public virtual float averageDuration => 0f;
        public bool isLooping { get; set; }
    }

    /// <summary>A clip with a name and a length (settable here so scene builders can describe their clips).</summary>
    public class AnimationClip : Motion
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public override float averageDuration => length;
        public AnimationClip() { name = ""; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float speed { get; internal set; }
        public float speedMultiplier => 1f;
        public bool loop { get; internal set; }
        public int shortNameHash => Animator.StringToHash(stateName ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + stateName);
        public int nameHash => fullPathHash;
        public int tagHash => 0;
        public bool IsName(string name) => name == stateName || name == "Base Layer." + stateName;
        public bool IsTag(string tag) => false;
    }

    /// <summary>Records Play/SetTrigger/SetBool/SetFloat/SetInteger; the current state's time advances while enabled.</summary>
    public class Animator : Behaviour
    {
        /// <summary>Every state name passed to Play/CrossFade, in order.</summary>
        [NonSerialized] public List<string> Played = new List<string>();
        /// <summary>Every trigger set, in order.</summary>
        [NonSerialized] public List<string> Triggers = new List<string>();
        [NonSerialized] public HashSet<string> ActiveTriggers = new HashSet<string>();
        [NonSerialized] public Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        [NonSerialized] public Dictionary<string, float> Floats = new Dictionary<string, float>();
        [NonSerialized] public Dictionary<string, int> Integers = new Dictionary<string, int>();
        [NonSerialized] string state;
        [NonSerialized] float stateTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool isInitialized => runtimeAnimatorController != null;
        public bool hasBoundPlayables => false;
        public int layerCount => 1;

        internal override void OnAddedInternal() => EngineHost.AddTicker(this);
        internal override void TickInternal()
        {
            if (enabled) stateTime += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
        }

        public static int StringToHash(string name)
        {
            unchecked { int h = 0; foreach (char c in name) h = h * 31 + c; return h; }
        }

        AnimationClip Clip(string name)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && c.name == name) return c;
            return null;
        }
        string CurrentState
        {
            get
            {
                if (state == null && runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0)
                    state = runtimeAnimatorController.animationClips[0]?.name;
                return state;
            }
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Played.Add(stateName);
            AnimationClip c = Clip(stateName);
            if (stateName == state && float.IsNegativeInfinity(normalizedTime)) return;
            state = stateName;
            stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * (c?.length ?? 0f);
        }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                    if (c != null && StringToHash(c.name) == stateNameHash) { Play(c.name, layer, normalizedTime); return; }
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => Play(stateName, layer, 0f);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string s = CurrentState;
            AnimationClip c = s == null ? null : Clip(s);
            float len = c?.length ?? 0f;
            return new AnimatorStateInfo { stateName = s, length = len, speed = speed, loop = c != null && c.isLooping, normalizedTime = len > 0 ? stateTime / len : 0f };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;
        public bool HasState(int layerIndex, int stateID)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && StringToHash(c.name) == stateID) return true;
            return false;
        }

        public void SetTrigger(string name) { Triggers.Add(name); ActiveTriggers.Add(name); }
        public void SetTrigger(int id) => SetTrigger("#" + id);
        public void ResetTrigger(string name) => ActiveTriggers.Remove(name);
        public void ResetTrigger(int id) => ResetTrigger("#" + id);
        public void SetBool(string name, bool value) => Bools[name] = value;
        public bool GetBool(string name) => Bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => Floats[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => Floats[name] = value;
        public float GetFloat(string name) => Floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => Integers[name] = value;
        public int GetInteger(string name) => Integers.TryGetValue(name, out int v) ? v : 0;
        public void Rebind() { state = null; stateTime = 0; ActiveTriggers.Clear(); }
        public void Update(float deltaTime) => stateTime += deltaTime * speed;
    }

    /// <summary>Legacy animation component: plays its clip(s), recorded.</summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        [NonSerialized] public List<string> Played = new List<string>();
        [NonSerialized] double playStart = -1;
        [NonSerialized] float playLength;
        public bool isPlaying => playStart >= 0 && Time.timeD < playStart + playLength;
        public bool Play() { if (clip == null) return false; return Play(clip.name); }
        public bool Play(string animation)
        {
            Played.Add(animation);
            playStart = Time.timeD;
            playLength = clip != null && clip.name == animation ? clip.length : 0f;
            return true;
        }
        public void Stop() => playStart = -1;
        public bool IsPlaying(string name) => isPlaying && Played.Count > 0 && Played[Played.Count - 1] == name;
        public int GetClipCount() => clip == null ? 0 : 1;
        public void AddClip(AnimationClip c, string newName) { if (clip == null) clip = c; }
        internal override void OnActivatedInternal() { if (playAutomatically && clip != null) Play(); }
        public System.Collections.IEnumerator GetEnumerator() => new object[0].GetEnumerator();
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>Keys evaluated by cubic Hermite interpolation between neighbours, clamped outside.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
        public int length => keys.Length;
        public Keyframe this[int index] => keys[index];
        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            List<Keyframe> l = new List<Keyframe>(keys) { key };
            l.Sort((a, b) => a.time.CompareTo(b.time));
            keys = l.ToArray();
            return l.IndexOf(key);
        }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 0;
            while (time > keys[i + 1].time) i++;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0) return b.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return a.value;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * m0 + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * m1;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = timeEnd == timeStart ? 0 : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart, 0, 0), new Keyframe(timeEnd, valueEnd, 0, 0));
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
            => new AnimationCurve(new Keyframe(timeStart, value, 0, 0), new Keyframe(timeEnd, value, 0, 0));
    }
}
