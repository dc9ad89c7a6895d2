/*
 * Message type 1535 carrying two role ids, roleid_Raise and roleid_Query, both longs; marshal
 * writes roleid_Raise first and unmarshal reads it first, and Clone copies both.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class HomeAnnouncementQuery : Protocol
    {
        /// <summary>
        /// The two ids share a type, so only their position tells them apart on the wire.
        /// </summary>
        public long roleid_Raise;
        public long roleid_Query;
        public const int PROTOCOL_TYPE = 1535;
        public HomeAnnouncementQuery() : base(1535)
        {
            roleid_Raise = 0;
            roleid_Query = 0;
        }
        public override object Clone()
        {
            HomeAnnouncementQuery v = new HomeAnnouncementQuery();
            v.roleid_Raise = roleid_Raise;
            v.roleid_Query = roleid_Query;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid_Raise);
            os.marshal(roleid_Query);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid_Raise);
            os.unmarshal(ref roleid_Query);
            return os;
        }
        /// <summary>
        /// Up to 1024 accepted; negative sizes pass too.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 1024;
        }
    }
}
