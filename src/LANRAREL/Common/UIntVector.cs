using System;
using System.Collections.Generic;

namespace LANRAREL.Common
{
    /// <summary>
    /// A list of uint values, marshalled as a compact count followed by each value.
    /// </summary>
    public class UIntVector : List<uint>, Marshal, ICloneable
    {
        public object Clone()
        {
            UIntVector v = new UIntVector();
            v.AddRange(this);
            return v;
        }

        public OctetsStream marshal(OctetsStream os)
        {
            os.compact_uint32((uint)Count);
            foreach (uint x in this)
                os.marshal(x);
            return os;
        }

        public OctetsStream unmarshal(OctetsStream os)
        {
            Clear();
            for (uint n = os.uncompact_uint32(); n > 0; n--)
                Add(os.unmarshal_uint());
            return os;
        }
    }
}
