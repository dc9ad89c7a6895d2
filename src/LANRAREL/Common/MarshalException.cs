using System;

namespace LANRAREL.Common
{
    /// <summary>
    /// Thrown by OctetsStream when fewer bytes remain than a value needs.
    /// </summary>
    public class MarshalException : Exception
    {
        public MarshalException() : base("not enough data to unmarshal")
        {
        }
    }
}
