// Stand-in for UnityEngine.Behaviour: a component that can be enabled and gets the lifecycle messages.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, onEnableSent, started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (!m_Destroyed)
                    Loop.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_Destroyed && gameObject.activeInHierarchy; }
        }
    }
}
