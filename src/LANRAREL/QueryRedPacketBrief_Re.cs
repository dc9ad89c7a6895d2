/*
 * Holds the reply of protocol type 3008 with a role id and a vector of Rpcdata.RedPacketBrief
 * entries. Clone casts the vector's own Clone result back to its type. marshal and unmarshal
 * handle roleid and then the vector, and SizePolicy accepts sizes up to 2048.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// QueryRedPacketBrief_Re
public class QueryRedPacketBrief_Re : Protocol
{
	public long roleid; 
	public RpcDataVector<Rpcdata.RedPacketBrief> redpacket_list; 
	public const int PROTOCOL_TYPE = 3008;

	public QueryRedPacketBrief_Re() : base(3008) 
	{
		roleid = 0; 
		redpacket_list = new RpcDataVector<Rpcdata.RedPacketBrief>(); 
	}

	public override object Clone() 
	{ 
		QueryRedPacketBrief_Re protocol = new QueryRedPacketBrief_Re(); 

		protocol.roleid	 = roleid; 
		protocol.redpacket_list	 = (RpcDataVector<Rpcdata.RedPacketBrief>)redpacket_list.Clone(); 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(redpacket_list); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		// Passed without ref, so any decoded entries must go into the vector the constructor
		// created.
		_os_.unmarshal(redpacket_list); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 2048;
	}
} //class QueryRedPacketBrief_Re

} //namespace LANRAREL
