/*
 * Message type 1541 carrying a single role id as a long; marshal writes it, unmarshal reads it and
 * Clone copies it.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class HomeAccessQuery : Protocol
    {
        public long roleid;
        public const int PROTOCOL_TYPE = 1541;
        /// <summary>
        /// The base argument matches PROTOCOL_TYPE.
        /// </summary>
        public HomeAccessQuery() : base(1541)
        {
            roleid = 0;
        }
        public override object Clone()
        {
            HomeAccessQuery v = new HomeAccessQuery();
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
        /// Up to 1024 accepted, as is any negative size.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 1024;
        }
    }
}
