/*
 * Holds message 823 (src_roleid, dst_roleid and uclient_sid) and writes and reads these to and
 * from an OctetsStream in that order. Clone copies all three values.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DelTempFriend : Protocol
    {
        public const int PROTOCOL_TYPE = 823;
        public DelTempFriend() : base(823) { }
        public long src_roleid;
        /// <summary>
        /// Both ids are long, so reordering them in only one of marshal or unmarshal would swap
        /// them without an error.
        /// </summary>
        public long dst_roleid;
        public uint uclient_sid;


        public override object Clone()
        {
            DelTempFriend instance = new DelTempFriend();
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
            // The cap is 128, half that of DelFriend; 129 fails.
            return size <= 128;
        }
    }
}
