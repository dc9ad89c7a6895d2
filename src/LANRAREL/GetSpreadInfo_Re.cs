/*
 * Message type 2007 holding retcode, a Rpcdata.Spread record, uclient_sid and a LongVector of
 * online_members. marshal and unmarshal run the four fields in that order, and Clone copies the
 * scalars and takes info and online_members from their own Clone methods.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetSpreadInfo_Re : Protocol
    {
        public int retcode;
        public LANRAREL.Rpcdata.Spread info;
        public uint uclient_sid;
        public LANRAREL.Common.LongVector online_members;
        public const int PROTOCOL_TYPE = 2007;
        public GetSpreadInfo_Re() : base(2007)
        {
            retcode = 0;
            info = new LANRAREL.Rpcdata.Spread();
            uclient_sid = 0;
            online_members = new LANRAREL.Common.LongVector();
        }
        public override object Clone()
        {
            GetSpreadInfo_Re v = new GetSpreadInfo_Re();
            v.retcode = retcode;
            v.info = (LANRAREL.Rpcdata.Spread)info.Clone();
            v.uclient_sid = uclient_sid;
            v.online_members = (LANRAREL.Common.LongVector)online_members.Clone();
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            // info is a single record, not a vector, yet it is cast to Marshal in the same way as
            // the vectors.
            os.marshal((LANRAREL.Common.Marshal)info);
            os.marshal(uclient_sid);
            os.marshal((LANRAREL.Common.Marshal)online_members);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref retcode);
            os.unmarshal((LANRAREL.Common.Marshal)info);
            os.unmarshal(ref uclient_sid);
            os.unmarshal((LANRAREL.Common.Marshal)online_members);
            return os;
        }
        /// <summary>
        /// Sizes up to 102400 are allowed; negatives pass as well.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 102400;
        }
    }
}
