/*
 * Message type 859 holding a role id, tid, selfrank, maxsize, an IntVector poslist, a vector of
 * TopItem records, uclient_sid and high_rank. marshal writes the eight fields in declaration order
 * and unmarshal reads them back in that same order, so any inserted or moved field must change
 * both methods together. Clone copies the six scalars and takes both vectors from their own Clone
 * methods.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPvpTopSpec_Re : Protocol
    {
        public long roleid;
        public int tid;
        public int selfrank;
        public int maxsize;
        public LANRAREL.Common.IntVector poslist;
        /// <summary>
        /// Each element is a Rpcdata.TopItem.
        /// </summary>
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TopItem> items;
        public uint uclient_sid;
        public int high_rank;
        public const int PROTOCOL_TYPE = 859;
        public GetPvpTopSpec_Re() : base(859)
        {
            roleid = 0;
            tid = 0;
            selfrank = 0;
            maxsize = 0;
            poslist = new LANRAREL.Common.IntVector();
            items = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TopItem>();
            uclient_sid = 0;
            high_rank = 0;
        }
        public override object Clone()
        {
            GetPvpTopSpec_Re v = new GetPvpTopSpec_Re();
            v.roleid = roleid;
            v.tid = tid;
            v.selfrank = selfrank;
            v.maxsize = maxsize;
            v.poslist = (LANRAREL.Common.IntVector)poslist.Clone();
            v.items = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TopItem>)items.Clone();
            v.uclient_sid = uclient_sid;
            v.high_rank = high_rank;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(tid);
            os.marshal(selfrank);
            os.marshal(maxsize);
            // The two vectors sit between maxsize and uclient_sid; the scalars after them are read
            // only once both vectors have been unmarshalled.
            os.marshal((LANRAREL.Common.Marshal)poslist);
            os.marshal((LANRAREL.Common.Marshal)items);
            os.marshal(uclient_sid);
            os.marshal(high_rank);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref tid);
            os.unmarshal(ref selfrank);
            os.unmarshal(ref maxsize);
            os.unmarshal((LANRAREL.Common.Marshal)poslist);
            os.unmarshal((LANRAREL.Common.Marshal)items);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(ref high_rank);
            return os;
        }
        /// <summary>
        /// Sizes up to 20480 are accepted, along with any negative size.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 20480;
        }
    }
}
