/*
 * Holds message 817 (src_roleid, dst_roleid and uclient_sid) and writes and reads these to and
 * from an OctetsStream in that order. Clone copies all three values.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DelFromBlackList : Protocol
    {
        public const int PROTOCOL_TYPE = 817;
        public DelFromBlackList() : base(817) { }
        public long src_roleid;
        /// <summary>
        /// dst_roleid shares the long type with src_roleid, so a one-sided reorder of marshal or
        /// unmarshal would swap the ids silently.
        /// </summary>
        public long dst_roleid;
        public uint uclient_sid;


        public override object Clone()
        {
            DelFromBlackList instance = new DelFromBlackList();
            instance.src_roleid = this.src_roleid;
            instance.dst_roleid = this.dst_roleid;
            instance.uclient_sid = this.uclient_sid;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.src_roleid);
            os.marshal(this.dst_roleid);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.src_roleid);
            os.unmarshal(ref this.dst_roleid);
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
