/*
 * Message type 809 holding retcode, a vector of TempFriendInfo records in a field named value, and
 * uclient_sid. marshal and unmarshal keep that order, and Clone copies the scalars and clones the
 * vector.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetTempFriends_Re : Protocol
    {
        public int retcode;
        /// <summary>
        /// The field is named value; inside this class that name is an ordinary field, not the
        /// property-setter keyword.
        /// </summary>
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TempFriendInfo> value;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 809;
        public GetTempFriends_Re() : base(809)
        {
            retcode = 0;
            value = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TempFriendInfo>();
            uclient_sid = 0;
        }
        public override object Clone()
        {
            GetTempFriends_Re v = new GetTempFriends_Re();
            v.retcode = retcode;
            v.value = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TempFriendInfo>)value.Clone();
            v.uclient_sid = uclient_sid;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal((LANRAREL.Common.Marshal)value);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref retcode);
            os.unmarshal((LANRAREL.Common.Marshal)value);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Up to 16384 accepted, along with any negative size.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 16384;
        }
    }
}
