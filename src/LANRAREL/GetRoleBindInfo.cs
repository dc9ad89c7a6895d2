/*
 * Message type 3067 carrying only a role id, which marshal writes and unmarshal reads as a long;
 * Clone copies it.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetRoleBindInfo : Protocol
    {
        public long roleid;
        public const int PROTOCOL_TYPE = 3067;
        /// <summary>
        /// PROTOCOL_TYPE and the base argument must stay equal.
        /// </summary>
        public GetRoleBindInfo() : base(3067)
        {
            roleid = 0;
        }
        public override object Clone()
        {
            GetRoleBindInfo v = new GetRoleBindInfo();
            v.roleid = roleid;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            return os;
        }
        /// <summary>
        /// Accepts sizes up to 128, and every negative size.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 128;
        }
    }
}
