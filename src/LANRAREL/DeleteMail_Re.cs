/*
 * Holds message 409 (retcode, roleid, uclient_sid and mail_id) and writes and reads these to and
 * from an OctetsStream in that order. Clone copies all four values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DeleteMail_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 409;
        public DeleteMail_Re() : base(409) { }
        public int retcode;
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// mail_id keeps the ushort type used in DeleteMail, so both messages go through the same
        /// overload for it.
        /// </summary>
        public ushort mail_id;


        public override object Clone()
        {
            DeleteMail_Re instance = new DeleteMail_Re();
            instance.retcode = this.retcode;
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            instance.mail_id = this.mail_id;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_id);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.mail_id);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 128 passes and 129 fails.
            return size <= 128;
        }
    }
}
