/*
 * Holds protocol type 2002 with an account id as bytes, uclient_sid, a two-byte index and a
 * one-byte vip_queue. Clone gives account_id its own copy, marshal and unmarshal walk the four
 * fields in one order, and SizePolicy accepts sizes up to 256.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// QueueInfo
public class QueueInfo : Protocol
{
	public Octets account_id; 	// 账号名
	public uint uclient_sid; 	// 客户端的会话id
	public ushort index; 	// 当前排队索引
	public byte vip_queue; 	// 所属的vip队列
	public const int PROTOCOL_TYPE = 2002;

	public QueueInfo() : base(2002) 
	{
		account_id = new Octets(); 
		uclient_sid = 0; 
		index = 0; 
		vip_queue = 0; 
	}

	public override object Clone() 
	{ 
		QueueInfo protocol = new QueueInfo(); 

		protocol.account_id	 = (Octets)account_id.Clone(); 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.index	 = index; 
		protocol.vip_queue	 = vip_queue; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(account_id); 

		_os_.marshal(uclient_sid); 

		// index is a ushort, so it holds 0 to 65535 and the ushort overload is used on both sides.
		_os_.marshal(index); 

		_os_.marshal(vip_queue); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(account_id); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(ref index); 

		_os_.unmarshal(ref vip_queue); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 256;
	}
} //class QueueInfo

} //namespace LANRAREL
