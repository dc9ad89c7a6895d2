/*
 * Holds protocol type 3009 with a role id and a uint packet_id. Clone assigns both, marshal and
 * unmarshal use the roleid-then-packet_id order, and SizePolicy accepts sizes up to 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// QueryRedPacketDetail
public class QueryRedPacketDetail : Protocol
{
	public long roleid; 
	/// <summary>
	/// Declared uint, so marshal and unmarshal pick their unsigned overloads for it.
	/// </summary>
	public uint packet_id; 
	public const int PROTOCOL_TYPE = 3009;

	public QueryRedPacketDetail() : base(3009) 
	{
		roleid = 0; 
		packet_id = 0; 
	}

	public override object Clone() 
	{ 
		QueryRedPacketDetail protocol = new QueryRedPacketDetail(); 

		protocol.roleid	 = roleid; 
		protocol.packet_id	 = packet_id; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(packet_id); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref packet_id); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 128;
	}
} //class QueryRedPacketDetail

} //namespace LANRAREL
