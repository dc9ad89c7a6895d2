using System;

namespace LANRAREL.Common
{
    /// <summary>
    /// Base of the Rpcdata records.
    /// </summary>
    public abstract class MarshalData : Marshal, ICloneable
    {
        public abstract object Clone();
        public abstract OctetsStream marshal(OctetsStream os);
        public abstract OctetsStream unmarshal(OctetsStream os);
    }
}
