namespace BelraVex
{
    /// <summary>
    /// How an action plays one animation clip.
    /// </summary>
    public class UEAnimationParam
    {
        public UEAnimationParam(string animname)
        {
            AnimName = animname;
        }

        public string AnimName { get; set; }

        /// <summary>
        /// Speed factor; 0 or less keeps the clip's own speed.
        /// </summary>
        public float PlaySpeed { get; set; }

        /// <summary>
        /// Seconds the clip is stretched to; 0 or less keeps its length.
        /// </summary>
        public float PlayTime { get; set; }

        /// <summary>
        /// Where the clip starts, as a fraction of its length.
        /// </summary>
        public float Cliptime { get; set; }

        public bool IsLoop { get; set; }
    }
}
