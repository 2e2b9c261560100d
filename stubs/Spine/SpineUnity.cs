// Stand-in for the Spine Unity runtime (Spine.Unity), not the real library: SkeletonAnimation and
// SkeletonGraphic own an AnimationState whose animation lengths come from their SkeletonDataAsset
// (name -> seconds). Their states advance in EngineHost's frame (TickLibraries) while the component is
// active and enabled, by Time.deltaTime * timeScale.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    /// <summary>Skeleton data: the animations' names and lengths in seconds.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        public Dictionary<string, float> animations = new Dictionary<string, float>();

        public float? FindAnimationDuration(string animationName)
        {
            float d;
            if (animationName != null && animations.TryGetValue(animationName, out d)) return d;
            return null;
        }
    }

    /// <summary>What SkeletonAnimation and SkeletonGraphic share: the data, the state and its ticking.</summary>
    internal class SpinePlayer
    {
        static readonly List<SpinePlayer> live = new List<SpinePlayer>();

        readonly Behaviour owner;
        readonly Func<SkeletonDataAsset> data;
        readonly Func<float> timeScale;
        public readonly AnimationState state;

        SpinePlayer(Behaviour owner, Func<SkeletonDataAsset> data, Func<float> timeScale)
        {
            this.owner = owner;
            this.data = data;
            this.timeScale = timeScale;
            state = new AnimationState(n => data() == null ? null : data().FindAnimationDuration(n));
            live.Add(this);
        }

        /// <summary>The owner's player; a copied reference from a cloned component gets a fresh one.</summary>
        public static SpinePlayer For(ref SpinePlayer player, Behaviour owner, Func<SkeletonDataAsset> data, Func<float> timeScale)
        {
            if (player == null || player.owner != owner || !live.Contains(player)) player = new SpinePlayer(owner, data, timeScale);
            return player;
        }

        internal static void Tick()
        {
            live.RemoveAll(p => p.owner == null);
            foreach (var p in live.ToArray())
            {
                if (p.owner != null && p.owner.isActiveAndEnabled) p.state.Update(Time.deltaTime * p.timeScale());
            }
        }

        internal static void Clear()
        {
            live.Clear();
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public float timeScale = 1f;
        [NonSerialized] SpinePlayer player;

        public AnimationState AnimationState
        {
            get { return SpinePlayer.For(ref player, this, () => skeletonDataAsset, () => timeScale).state; }
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;
        [NonSerialized] SpinePlayer player;

        public AnimationState AnimationState
        {
            get { return SpinePlayer.For(ref player, this, () => skeletonDataAsset, () => timeScale).state; }
        }
    }

    /// <summary>Inspector hint: the string names an animation of the skeleton.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : PropertyAttribute
    {
    }
}
