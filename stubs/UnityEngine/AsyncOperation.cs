// Stand-in for the Unity engine's AsyncOperation: loads finish at once, so isDone is true when it is made.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private bool m_IsDone = true;

        public bool isDone
        {
            get { return m_IsDone; }
            internal set { m_IsDone = value; }
        }

        public float progress
        {
            get { return m_IsDone ? 1f : 0f; }
        }

        public int priority { get; set; }
    }
}
