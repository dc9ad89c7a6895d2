// Stand-in for the Unity engine's Behaviour: a component that can be enabled; a MonoBehaviour gets OnEnable and OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && m_GameObject != null && m_GameObject.activeInHierarchy && !m_Destroyed)
                {
                    if (value)
                    {
                        mb.DoAwake();
                        mb.DoEnable();
                    }
                    else
                    {
                        mb.DoDisable();
                    }
                }
            }
        }
    }
}
