/*
 * Holds a roleid and an Octets data field for message type 1533. marshal writes them in the order
 * roleid then data, and unmarshal reads them back in the same order. Clone gives the copy data's
 * own Clone result.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeAnnouncementUpdate : Protocol
    {
        public long roleid;
        public LANRAREL.Common.Octets data;
        public const int PROTOCOL_TYPE = 1533;

        public HomeAnnouncementUpdate()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            data = new LANRAREL.Common.Octets();
        }

        public override object Clone()
        {
            HomeAnnouncementUpdate ret = new HomeAnnouncementUpdate();
            ret.roleid = this.roleid;
            ret.data = (LANRAREL.Common.Octets)this.data.Clone();
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.data);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            // data is passed without ref, so it is read into the instance the constructor or Clone
            // put in the field.
            os.unmarshal(this.data);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes and for sizes from 0 to 1024.
            return size < 0 || size <= 1024;
        }

    }
}
