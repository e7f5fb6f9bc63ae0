// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton animation components. Not the real
// runtime: no skeleton data exists here, so nothing plays; SetAnimation is taken and dropped.
using UnityEngine;

namespace Spine
{
    /// <summary>The tracks of one skeleton.</summary>
    public class AnimationState
    {
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
        }
    }
}

namespace Spine.Unity
{
    /// <summary>A skeleton in the world.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();
    }

    /// <summary>A skeleton drawn in the UI.</summary>
    public class SkeletonGraphic : MonoBehaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();
    }
}
