// Stand-ins for Unity's small asset types: Material, AnimationClip, AudioClip and
// RuntimeAnimatorController. Blank holders of the values set on them.
namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class AnimationClip : Object
    {
        [SerializeField] private float m_Length;

        // The clip's length in seconds; 0 for a blank clip (the host may set it).
        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }
}
