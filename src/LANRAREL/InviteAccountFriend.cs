/*
 * Holds a roleid, two Octets fields src_aid and dest_aid, and an unsigned uclient_sid for message
 * type 1704. marshal writes them in declared order and unmarshal reads them in the same order,
 * with the two Octets read into instances the constructor creates. Clone assigns each Octets
 * field's own Clone result, so the copy does not reuse this object's field references.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class InviteAccountFriend : Protocol
    {
        public long roleid;
        public LANRAREL.Common.Octets src_aid;
        public LANRAREL.Common.Octets dest_aid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 1704;

        public InviteAccountFriend()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            src_aid = new LANRAREL.Common.Octets();
            dest_aid = new LANRAREL.Common.Octets();
            uclient_sid = 0;
        }

        public override object Clone()
        {
            InviteAccountFriend ret = new InviteAccountFriend();
            ret.roleid = this.roleid;
            ret.src_aid = (LANRAREL.Common.Octets)this.src_aid.Clone();
            ret.dest_aid = (LANRAREL.Common.Octets)this.dest_aid.Clone();
            ret.uclient_sid = this.uclient_sid;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.src_aid);
            os.marshal(this.dest_aid);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            // src_aid must be read before dest_aid to match marshal.
            os.unmarshal(this.src_aid);
            os.unmarshal(this.dest_aid);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes and for sizes up to 512.
            return size < 0 || size <= 512;
        }

    }
}
