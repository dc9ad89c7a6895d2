/*
 * Holds message 408 (roleid, uclient_sid and a single mail_id) and writes and reads these to and
 * from an OctetsStream in that order. Clone copies all three values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DeleteMail : Protocol
    {
        public const int PROTOCOL_TYPE = 408;
        public DeleteMail() : base(408) { }
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// mail_id is a ushort, so the ushort overloads handle it, and it cannot hold a value above
        /// 65535.
        /// </summary>
        public ushort mail_id;


        public override object Clone()
        {
            DeleteMail instance = new DeleteMail();
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            instance.mail_id = this.mail_id;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_id);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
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
