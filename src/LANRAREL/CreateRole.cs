/*
 * Holds message 25 (accountid, uclient_sid and a CreateRoleInfo) and writes and reads these to and
 * from an OctetsStream in that order. Clone calls Clone on accountid and roleinfo rather than
 * sharing them.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class CreateRole : Protocol
    {
        public const int PROTOCOL_TYPE = 25;
        public CreateRole() : base(25) { }
        public Octets accountid = new Octets();
        public uint uclient_sid;
        /// <summary>
        /// Created here so that unmarshal and Clone have an object to work on in a fresh instance.
        /// </summary>
        public CreateRoleInfo roleinfo = new CreateRoleInfo();


        public override object Clone()
        {
            CreateRole instance = new CreateRole();
            instance.accountid = (Octets)this.accountid.Clone();
            instance.uclient_sid = this.uclient_sid;
            instance.roleinfo = (CreateRoleInfo)this.roleinfo.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.accountid);
            os.marshal(this.uclient_sid);
            os.marshal(this.roleinfo);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(this.accountid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.roleinfo);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 8192 passes and 8193 fails.
            return size <= 8192;
        }
    }
}
