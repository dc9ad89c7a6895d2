/*
 * Serializes reply type 1705, made up of an int retcode, a long roleid, an Octets dest_aid, and
 * two uint fields, gate_id and uclient_sid. marshal and unmarshal share one field order. Clone
 * copies the value fields and takes dest_aid's own Clone result. Compared with
 * InviteAccountFriend, this reply adds retcode and gate_id and has no src_aid.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class InviteAccountFriend_Re : Protocol
    {
        /// <summary>
        /// Declared int here, while other replies in this set use sbyte or uint for retcode, so a
        /// different overload is chosen.
        /// </summary>
        public int retcode;
        public long roleid;
        public LANRAREL.Common.Octets dest_aid;
        public uint gate_id;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 1705;

        public InviteAccountFriend_Re()
            : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            dest_aid = new LANRAREL.Common.Octets();
            gate_id = 0;
            uclient_sid = 0;
        }

        public override object Clone()
        {
            InviteAccountFriend_Re ret = new InviteAccountFriend_Re();
            ret.retcode = this.retcode;
            ret.roleid = this.roleid;
            ret.dest_aid = (LANRAREL.Common.Octets)this.dest_aid.Clone();
            ret.gate_id = this.gate_id;
            ret.uclient_sid = this.uclient_sid;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.dest_aid);
            os.marshal(this.gate_id);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            // dest_aid is passed without ref, so the field must already hold an Octets instance.
            os.unmarshal(this.dest_aid);
            os.unmarshal(ref this.gate_id);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Uses the same 512 limit as InviteAccountFriend; negative sizes also pass.
            return size < 0 || size <= 512;
        }

    }
}
