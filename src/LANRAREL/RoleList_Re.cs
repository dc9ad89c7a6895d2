/*
 * Packs protocol 7: a result code, handle, accountid, uclient_sid, a nested NetRoleInfo, then
 * three ints. Value fields are copied directly, and both reference fields are cloned. Marshal and
 * unmarshal follow the same eight-field order, and the nested roleinfo is encoded in the middle of
 * the stream. Every field after it depends on that nested encoding being read back fully.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
public class RoleList_Re : Protocol
{
	public const int PROTOCOL_TYPE = 7;
	public int result;//resulttype
	public int handle;
	public Octets accountid;//账号ID
	public uint uclient_sid;
	public NetRoleInfo roleinfo;
    public int is_returncs;       // 是否职业选择
    public int createrolebegin;   // 职业列表开始索引
    public int createroleend;     // 职业列表结束索引

	public RoleList_Re() : base(PROTOCOL_TYPE)
	{
		result = 0;
		handle = 0;
		accountid = new Octets();
		uclient_sid = 0;
        // roleinfo must exist before unmarshal runs, because it is filled without ref.
        roleinfo = new NetRoleInfo();
        is_returncs = 0;
        createrolebegin = 0;
        createroleend = 0;
	}
	public override object Clone()
	{
		RoleList_Re ret = new RoleList_Re();
		ret.result = result;
		ret.handle = handle;
        ret.accountid = (Octets)accountid.Clone();
		ret.uclient_sid = uclient_sid;
		// The nested NetRoleInfo is cloned and cast back, so the copy gets its own object rather
		// than sharing one with the original.
		ret.roleinfo = (NetRoleInfo)roleinfo.Clone();
        ret.is_returncs = is_returncs;
        ret.createrolebegin = createrolebegin;
        ret.createroleend = createroleend;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(result);
		os.marshal(handle);
        os.marshal(accountid);
		os.marshal(uclient_sid);
		// roleinfo sits between uclient_sid and is_returncs. Moving it in marshal without moving
		// it in unmarshal shifts the last three ints.
		os.marshal(roleinfo);
        os.marshal(is_returncs);
        os.marshal(createrolebegin);
        os.marshal(createroleend);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref result);
		os.unmarshal(ref handle);
        os.unmarshal(accountid);
		os.unmarshal(ref uclient_sid);
		os.unmarshal(roleinfo);
        os.unmarshal(ref is_returncs);
        os.unmarshal(ref createrolebegin);
        os.unmarshal(ref createroleend);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// The limit is 1048576 (1024 × 1024), far above the 256 used by the protocol-6 message.
		return size <= 1048576;
	}
}
}
