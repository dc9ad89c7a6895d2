/*
 * Message type 804 carrying a role id and uclient_sid, marshalled and unmarshalled in that order;
 * Clone copies both.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetTempFriends : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 804;
        /// <summary>
        /// The base constructor gets 804, the same value as PROTOCOL_TYPE.
        /// </summary>
        public GetTempFriends() : base(804)
        {
            roleid = 0;
            uclient_sid = 0;
        }
        public override object Clone()
        {
            GetTempFriends v = new GetTempFriends();
            v.roleid = roleid;
            v.uclient_sid = uclient_sid;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            // unmarshal must read roleid before uclient_sid because marshal writes them in that
            // order.
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Accepts sizes up to 256, and any negative size.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 256;
        }
    }
}
