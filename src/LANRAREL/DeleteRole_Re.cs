/*
 * Holds message 28 (result, roleid, uclient_sid and delete_time) and writes and reads these to and
 * from an OctetsStream in that order. Clone copies all four values.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DeleteRole_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 28;
        public DeleteRole_Re() : base(28) { }
        public int result;
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// delete_time is an int written and read last, after uclient_sid; moving it in only one
        /// method would misplace every value around it.
        /// </summary>
        public int delete_time;


        public override object Clone()
        {
            DeleteRole_Re instance = new DeleteRole_Re();
            instance.result = this.result;
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            instance.delete_time = this.delete_time;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.result);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.delete_time);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.result);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.delete_time);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 128 passes and 129 fails.
            return size <= 128;
        }
    }
}
