/*
 * Holds message 806 (retcode, src_roleid, dst_roleid and uclient_sid) and writes and reads these
 * to and from an OctetsStream in that order. Clone copies all four values.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DelFriend_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 806;
        public DelFriend_Re() : base(806) { }
        /// <summary>
        /// retcode is written and read first, before both ids.
        /// </summary>
        public int retcode;
        /// <summary>
        /// These two ids use the same names, types and order as in DelFriend.
        /// </summary>
        public long src_roleid;
        public long dst_roleid;
        public uint uclient_sid;


        public override object Clone()
        {
            DelFriend_Re instance = new DelFriend_Re();
            instance.retcode = this.retcode;
            instance.src_roleid = this.src_roleid;
            instance.dst_roleid = this.dst_roleid;
            instance.uclient_sid = this.uclient_sid;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.src_roleid);
            os.marshal(this.dst_roleid);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.src_roleid);
            os.unmarshal(ref this.dst_roleid);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 256 passes and 257 fails.
            return size <= 256;
        }
    }
}
