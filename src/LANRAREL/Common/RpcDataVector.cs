/*
 * Lists MarshalData records. Clone deep-copies each record through the record's own Clone. marshal
 * writes a compact count and then each record, and unmarshal clears the list and rebuilds it
 * record by record.
 */
using System;
using System.Collections.Generic;

namespace LANRAREL.Common
{
    /// <summary>
    /// A list of Rpcdata records, marshalled as a compact count followed by each record.
    /// </summary>
    public class RpcDataVector<T> : List<T>, Marshal, ICloneable where T : MarshalData, new()
    {
        public object Clone()
        {
            RpcDataVector<T> v = new RpcDataVector<T>();
            foreach (T item in this)
                v.Add((T)item.Clone());
            return v;
        }

        public OctetsStream marshal(OctetsStream os)
        {
            os.compact_uint32((uint)Count);
            foreach (T item in this)
                os.marshal(item);
            return os;
        }

        public OctetsStream unmarshal(OctetsStream os)
        {
            Clear();
            for (uint n = os.uncompact_uint32(); n > 0; n--)
            {
                // new T() relies on the parameterless constructor required by the where clause;
                // each record then reads its own fields.
                T item = new T();
                os.unmarshal(item);
                Add(item);
            }
            return os;
        }
    }
}
