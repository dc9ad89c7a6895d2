using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A dissolve of the entity in a pattern and an edge colour; AntiSolvent runs it backwards.
    /// </summary>
    public class DissolveParam : MaterialParam
    {
        public DissolveParam(UEEntity owner)
            : base(owner)
        {
        }

        public DissolveType DissolveType { get; set; }

        public Color DissolveColor { get; set; }

        public bool AntiSolvent { get; set; }

        /// <summary>
        /// The pattern texture's asset name, for buildings.
        /// </summary>
        public string DissolveTexture { get; set; }

        public bool isBuilding { get; set; }
    }
}
