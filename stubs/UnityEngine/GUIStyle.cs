// Stand-in for the Unity engine's GUIStyle: keeps the settings that GUI.Label would draw with.
namespace UnityEngine
{
    public class GUIStyle
    {
        private GUIStyleState m_Normal = new GUIStyleState();

        public int fontSize { get; set; }

        public TextAnchor alignment { get; set; }

        public GUIStyleState normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }
    }
}
