/*
 * Message type 134 holding retcode, a role id, uclient_sid, a vector of PlayerBriefInfo records
 * and reason. marshal and unmarshal handle the five fields in the same fixed order, and Clone
 * copies the scalars and takes the record vector from its own Clone.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPlayerBriefInfo_Re : Protocol
    {
        public int retcode;
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Each element is a Rpcdata.PlayerBriefInfo; the vector is cast to Marshal when written or
        /// read so the stream's Marshal overload handles it.
        /// </summary>
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlayerBriefInfo> playerlist;
        public int reason;
        public const int PROTOCOL_TYPE = 134;
        public GetPlayerBriefInfo_Re() : base(134)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            playerlist = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlayerBriefInfo>();
            reason = 0;
        }
        public override object Clone()
        {
            GetPlayerBriefInfo_Re v = new GetPlayerBriefInfo_Re();
            v.retcode = retcode;
            v.roleid = roleid;
            v.uclient_sid = uclient_sid;
            v.playerlist = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlayerBriefInfo>)playerlist.Clone();
            v.reason = reason;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal((LANRAREL.Common.Marshal)playerlist);
            os.marshal(reason);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref retcode);
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal((LANRAREL.Common.Marshal)playerlist);
            os.unmarshal(ref reason);
            return os;
        }
        /// <summary>
        /// Allows up to 204800, the largest limit among these messages; any negative size passes as
        /// well.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 204800;
        }
    }
}
