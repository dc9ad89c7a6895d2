/*
 * Message type 2006 carrying only a role id as a long, written by marshal, read by unmarshal and
 * copied by Clone.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetSpreadInfo : Protocol
    {
        public long roleid;
        public const int PROTOCOL_TYPE = 2006;
        /// <summary>
        /// The number given to the base constructor equals PROTOCOL_TYPE.
        /// </summary>
        public GetSpreadInfo() : base(2006)
        {
            roleid = 0;
        }
        public override object Clone()
        {
            GetSpreadInfo v = new GetSpreadInfo();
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
        /// Up to 128 accepted; any negative size also passes.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 128;
        }
    }
}
