namespace BelraVex
{
    /// <summary>
    /// One material effect on an entity: its type, how long it lasts and what happens at its end.
    /// </summary>
    public class MaterialParam
    {
        public MaterialParam(UEEntity owner)
        {
            Owner = owner;
        }

        public UEEntity Owner { get; private set; }

        public UEMaterialType MatType { get; set; }

        /// <summary>
        /// Lasts until stopped instead of for TotalTime.
        /// </summary>
        public bool Continued { get; set; }

        /// <summary>
        /// Starts over when the same type is already running.
        /// </summary>
        public bool ReStart { get; set; }

        public float TotalTime { get; set; }

        /// <summary>
        /// Hides the entity when the effect ends.
        /// </summary>
        public bool Hide { get; set; }

        public bool IsSilver { get; set; }

        public float ElapsedTime { get; internal set; }
    }
}
