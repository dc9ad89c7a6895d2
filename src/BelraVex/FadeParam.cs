namespace BelraVex
{
    /// <summary>
    /// A fade in or out over TotalTime seconds up to the alpha Full.
    /// </summary>
    public class FadeParam : MaterialParam
    {
        public FadeParam(UEEntity owner)
            : base(owner)
        {
            Full = 1.0f;
        }

        public bool IsFadeIn { get; set; }

        public bool InfluenceChild { get; set; }

        public float Full { get; set; }

        /// <summary>
        /// The alpha reached so far.
        /// </summary>
        public float Alpha
        {
            get
            {
                float t = TotalTime > 0.0f ? UnityEngine.Mathf.Clamp01(ElapsedTime / TotalTime) : 1.0f;
                return IsFadeIn ? t * Full : (1.0f - t);
            }
        }
    }
}
