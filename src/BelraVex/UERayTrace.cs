using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A ray traced up to traceDist, and its nearest hit.
    /// </summary>
    public class UERayTrace
    {
        public Ray ray;
        public float traceDist;
        public UETraceRt traceRt = new UETraceRt();
    }
}
