// Stand-in for the Spine runtime (Spine), not the real library: animations are only names with a length
// (from the SkeletonDataAsset); an AnimationState plays one entry per track, advances each frame from
// EngineHost (TickLibraries) and raises Complete each time an entry reaches its end (a looping one repeats,
// a non-looping one completes once and holds). No bones, meshes or skins are simulated.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float AnimationStart { get; set; }
        public float AnimationEnd { get; set; }

        public event AnimationState.TrackEntryDelegate Complete;

        internal int completions;

        internal void OnComplete() { Complete?.Invoke(this); }

        public override string ToString() { return Animation.Name; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public float TimeScale { get; set; } = 1f;
        public event TrackEntryDelegate Complete;

        readonly Func<string, float?> findAnimation;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>findAnimation gives an animation's length by name, or null when the skeleton has none.</summary>
        public AnimationState(Func<string, float?> findAnimation)
        {
            this.findAnimation = findAnimation;
        }

        /// <summary>Replaces what the track plays, from its start.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            float? length = findAnimation(animationName);
            if (length == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            var entry = new TrackEntry
            {
                Animation = new Animation(animationName, length.Value),
                TrackIndex = trackIndex,
                Loop = loop,
                AnimationEnd = length.Value,
            };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances every track by delta seconds (scaled by TimeScale and each entry's TimeScale).</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null) continue;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                float length = entry.AnimationEnd - entry.AnimationStart;
                int done = length <= 0f ? entry.completions + 1 : (int)(entry.TrackTime / length);
                if (!entry.Loop) done = Math.Min(done, 1);
                if (done > entry.completions)
                {
                    entry.completions = done;
                    entry.OnComplete();
                    Complete?.Invoke(entry);
                }
            }
        }
    }
}
