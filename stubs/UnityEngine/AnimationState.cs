// Stand-in for the Unity engine's AnimationState: one clip of an Animation, with its speed, wrap mode and time, the time running with Time.time while it plays.
namespace UnityEngine
{
    public class AnimationState
    {
        private AnimationClip m_Clip;
        private bool m_Playing;
        private float m_StartTime;
        private float m_StartOffset;

        public string name { get; set; }

        public float speed { get; set; } = 1f;

        public WrapMode wrapMode { get; set; } = WrapMode.Default;

        // Play enables the state and Stop disables it; disabling keeps the time where it is.
        public bool enabled
        {
            get { return m_Playing; }
            set
            {
                if (value && !m_Playing)
                {
                    Start();
                }
                else if (!value && m_Playing)
                {
                    m_StartOffset = time;
                    m_Playing = false;
                }
            }
        }

        public float length
        {
            get { return m_Clip != null ? m_Clip.length : 0f; }
        }

        public float time
        {
            get { return m_Playing ? m_StartOffset + (Time.time - m_StartTime) * speed : m_StartOffset; }
            set { m_StartOffset = value; m_StartTime = Time.time; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool IsPlaying
        {
            get { return m_Playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); }
        }

        internal void Set(AnimationClip clip, string name)
        {
            m_Clip = clip;
            this.name = name;
        }

        internal void Start()
        {
            m_StartTime = Time.time;
            m_Playing = true;
        }

        internal void Stop()
        {
            m_Playing = false;
            m_StartOffset = 0f;
        }
    }
}
