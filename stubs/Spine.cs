// Stand-in for Spine's Unity runtime (spine-unity): a SkeletonGraphic only remembers its colour
// and the animation last set on each track; there is no skeleton and nothing is drawn.
using System;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public float TimeScale { get; set; } = 1f;
        public Unity.AnimationReferenceAsset Animation { get; internal set; }
    }

    public class AnimationState
    {
        public TrackEntry Current { get; private set; }

        public TrackEntry SetAnimation(int trackIndex, Unity.AnimationReferenceAsset animation, bool loop) =>
            Current = new TrackEntry { Animation = animation };
    }
}

namespace Spine.Unity
{
    public class AnimationReferenceAsset : ScriptableObject
    {
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        [NonSerialized] AnimationState state;

        public Color color { get; set; } = Color.white;

        public AnimationState AnimationState => state ??= new AnimationState();
    }
}
