/*
 * Holds an account's Octets accountid with a RpcDataVector of RoleClusterInfo entries, and writes
 * and reads them on an OctetsStream in one fixed order: accountid first, then rolelist.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class AccountClusterInfo : LANRAREL.Common.MarshalData
    {
        public LANRAREL.Common.Octets accountid;
        public LANRAREL.Common.RpcDataVector<RoleClusterInfo> rolelist;

        /// <summary>
        /// Both fields start as fresh instances because unmarshal fills these existing objects in
        /// place rather than assigning new ones.
        /// </summary>
        public AccountClusterInfo() { accountid = new LANRAREL.Common.Octets();rolelist = new LANRAREL.Common.RpcDataVector<RoleClusterInfo>();}
        public override object Clone()
        {
            AccountClusterInfo ret = new AccountClusterInfo();
            ret.accountid = (LANRAREL.Common.Octets)this.accountid.Clone();
            ret.rolelist = (LANRAREL.Common.RpcDataVector<RoleClusterInfo>)this.rolelist.Clone();
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(accountid);
            os.marshal(rolelist);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(this.accountid);
            os.unmarshal(this.rolelist);
            return os;
        }
    }
}
