/*
 * Message type 3068 holding a role id, two vectors of RoleBindDetail records named bind_list and
 * bound_list, and uclient_sid. marshal and unmarshal process them in that order, and Clone copies
 * the scalars and clones each vector.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetRoleBindInfo_Re : Protocol
    {
        public long roleid;
        /// <summary>
        /// bind_list and bound_list share an element type and are told apart only by position:
        /// bind_list is always written and read first.
        /// </summary>
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleBindDetail> bind_list;
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleBindDetail> bound_list;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 3068;
        public GetRoleBindInfo_Re() : base(3068)
        {
            roleid = 0;
            bind_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleBindDetail>();
            bound_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleBindDetail>();
            uclient_sid = 0;
        }
        public override object Clone()
        {
            GetRoleBindInfo_Re v = new GetRoleBindInfo_Re();
            v.roleid = roleid;
            v.bind_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleBindDetail>)bind_list.Clone();
            v.bound_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleBindDetail>)bound_list.Clone();
            v.uclient_sid = uclient_sid;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            // Order here must match unmarshal; swapping the two list lines in one method only
            // would exchange their contents on the receiving side.
            os.marshal((LANRAREL.Common.Marshal)bind_list);
            os.marshal((LANRAREL.Common.Marshal)bound_list);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal((LANRAREL.Common.Marshal)bind_list);
            os.unmarshal((LANRAREL.Common.Marshal)bound_list);
            os.unmarshal(ref uclient_sid);
            return os;
        }
    }
}
