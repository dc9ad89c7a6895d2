/*
 * Packs protocol 155: retcode, a role id, send_flowers, money, a byte-string name and uclient_sid.
 * The value fields are copied directly and name is cloned. Both directions use the same six-field
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SendFlowers_Re : Protocol
{
	public const int PROTOCOL_TYPE = 155;
	public int retcode;//resulttype
	public long roleid; // 送花的角色
	public int send_flowers; // 送的花，可以为负
	public int money;
    public Octets name;
	public uint uclient_sid;

    public SendFlowers_Re()
        : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		roleid = 0;
		send_flowers = 0;
		money = 0;
		name = new Octets();
		uclient_sid = 0;
	}
	public override object Clone()
	{
		SendFlowers_Re ret = new SendFlowers_Re();
		ret.retcode = retcode;
		ret.roleid = roleid;
		ret.send_flowers = send_flowers;
		ret.money = money;
		// name is cloned so that the copy holds its own Octets rather than the original's
		// reference.
		ret.name = (Octets)name.Clone();
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(roleid);
		os.marshal(send_flowers);
		os.marshal(money);
		// name is encoded between money and uclient_sid. unmarshal reads it at the same point,
		// without ref, into the instance built in the constructor.
		os.marshal(name);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref retcode);
		os.unmarshal(ref roleid);
		os.unmarshal(ref send_flowers);
		os.unmarshal(ref money);
		os.unmarshal(name);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Accepts sizes up to 256.
		return size <= 256;
	}
}
}
