/*
 * Holds message 26 (result, roleid, uclient_sid and a NetRoleInfo) and converts it to and from an
 * OctetsStream in that order. Clone copies the three numbers and calls Clone on roleinfo, casting
 * it back to NetRoleInfo.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030
using LANRAREL.Rpcdata;

namespace LANRAREL
{
    public class CreateRole_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 26;
        public CreateRole_Re() : base(26) { }
        /// <summary>
        /// Named result here, where several other replies use retcode; it is still the first field
        /// written and read.
        /// </summary>
        public int result;
        public long roleid;
        public uint uclient_sid;
        public NetRoleInfo roleinfo = new NetRoleInfo();


        public override object Clone()
        {
            CreateRole_Re instance = new CreateRole_Re();
            instance.result = this.result;
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            instance.roleinfo = (NetRoleInfo)this.roleinfo.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.result);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.roleinfo);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.result);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.roleinfo);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 1048576; 1048577 fails.
            return size <= 1048576;
        }
    }
}
