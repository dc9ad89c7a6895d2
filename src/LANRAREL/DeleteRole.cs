/*
 * Holds message 27 (roleid and uclient_sid) and writes and reads them to and from an OctetsStream
 * in that order. Clone copies both values.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DeleteRole : Protocol
    {
        public const int PROTOCOL_TYPE = 27;
        public DeleteRole() : base(27) { }
        public long roleid;
        /// <summary>
        /// uclient_sid is written and read after roleid.
        /// </summary>
        public uint uclient_sid;


        public override object Clone()
        {
            DeleteRole instance = new DeleteRole();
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
            // 128 passes and 129 fails.
            return size <= 128;
        }
    }
}
