// Stand-in for UnityEngine.Animator: takes triggers and bools and plays nothing, so its current state
// is always "Idle", with length 0.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        // The state's name, or "Layer.Name" / a name ending with "." + the state's name.
        public bool IsName(string name)
        {
            return name == "Idle" || name.EndsWith(".Idle", System.StringComparison.Ordinal);
        }

        public float length { get { return 0f; } }
    }

    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        public void SetTrigger(string name)
        {
        }

        public void ResetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }
}
