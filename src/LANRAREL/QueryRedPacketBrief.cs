/*
 * Holds protocol type 3007 with a role id and a one-byte packet_type. Clone assigns both, marshal
 * and unmarshal share the roleid-then-packet_type order, and SizePolicy accepts sizes up to 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// QueryRedPacketBrief
public class QueryRedPacketBrief : Protocol
{
	public long roleid; 
	public byte packet_type; 
	public const int PROTOCOL_TYPE = 3007;

	public QueryRedPacketBrief() : base(3007) 
	{
		roleid = 0; 
		packet_type = 0; 
	}

	public override object Clone() 
	{ 
		QueryRedPacketBrief protocol = new QueryRedPacketBrief(); 

		protocol.roleid	 = roleid; 
		protocol.packet_type	 = packet_type; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(packet_type); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref packet_type); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		// A size of 128 passes and 129 fails.
		return size <= 128;
	}
} //class QueryRedPacketBrief

} //namespace LANRAREL
