namespace BelraVex
{
    /// <summary>
    /// A see-through material effect scaled by AlphaFactor.
    /// </summary>
    public class TransparentOneMinusAlphaParam : MaterialParam
    {
        public TransparentOneMinusAlphaParam(UEEntity owner)
            : base(owner)
        {
            AlphaFactor = 1.0f;
        }

        public float AlphaFactor { get; set; }
    }
}
