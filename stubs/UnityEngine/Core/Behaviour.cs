// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled. Toggling `enabled`
// runs OnEnable/OnDisable on MonoBehaviours (through the engine's refresh).
using UnityStandIn;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        // True between an OnEnable and the matching OnDisable (Unity's "enabled and active" state).
        internal bool enabledState;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (!destroyed)
                    Engine.Refresh(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !destroyed && m_Enabled && owner != null && owner.activeInHierarchy; }
        }
    }
}
