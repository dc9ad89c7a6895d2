/*
 * Message type 133 carrying a role id, uclient_sid, a LongVector playerlist and an int reason.
 * marshal writes them in that order with reason last, after the vector, unmarshal reads them back
 * the same way, and Clone copies each field, cloning the vector.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPlayerBriefInfo : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        public LANRAREL.Common.LongVector playerlist;
        public int reason;
        public const int PROTOCOL_TYPE = 133;
        public GetPlayerBriefInfo() : base(133)
        {
            roleid = 0;
            uclient_sid = 0;
            playerlist = new LANRAREL.Common.LongVector();
            reason = 0;
        }
        public override object Clone()
        {
            GetPlayerBriefInfo v = new GetPlayerBriefInfo();
            v.roleid = roleid;
            v.uclient_sid = uclient_sid;
            v.playerlist = (LANRAREL.Common.LongVector)playerlist.Clone();
            v.reason = reason;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal((LANRAREL.Common.Marshal)playerlist);
            os.marshal(reason);
            return os;
        }
        /// <summary>
        /// reason is read only after the vector's unmarshal has run, so it relies on that call
        /// leaving the stream at the next field.
        /// </summary>
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal((LANRAREL.Common.Marshal)playerlist);
            os.unmarshal(ref reason);
            return os;
        }
        /// <summary>
        /// Size limit 2048; negative sizes pass too.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 2048;
        }
    }
}
