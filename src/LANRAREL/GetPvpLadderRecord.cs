/*
 * Message type 865 carrying a role id and uclient_sid; marshal writes roleid then uclient_sid,
 * unmarshal reads them in that order, and Clone copies both.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPvpladderRecord : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 865;
        /// <summary>
        /// PROTOCOL_TYPE and the base argument are both 865 and must stay equal.
        /// </summary>
        public GetPvpladderRecord() : base(865)
        {
            roleid = 0;
            uclient_sid = 0;
        }
        public override object Clone()
        {
            GetPvpladderRecord v = new GetPvpladderRecord();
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
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Sizes up to 512 pass, as does any negative size.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 512;
        }
    }
}
