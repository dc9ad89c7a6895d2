/*
 * Holds message 400, which carries only roleid and uclient_sid. It writes and reads them to and
 * from an OctetsStream in that order, and Clone copies both values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class CheckNewMail : Protocol
    {
        public const int PROTOCOL_TYPE = 400;
        public CheckNewMail() : base(400) { }
        public long roleid;
        public uint uclient_sid;


        public override object Clone()
        {
            CheckNewMail instance = new CheckNewMail();
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // A size of 128 gives true and 129 gives false.
            return size <= 128;
        }
    }
}
