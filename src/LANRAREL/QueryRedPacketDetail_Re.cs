/*
 * Holds the reply of protocol type 3010 with a role id and one Rpcdata.RedPacketDetail. Clone
 * assigns the detail's own Clone result, marshal and unmarshal handle roleid and then
 * packet_detail, and SizePolicy accepts sizes up to 2048.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// QueryRedPacketDetail_Re
public class QueryRedPacketDetail_Re : Protocol
{
	public long roleid; 
	public Rpcdata.RedPacketDetail packet_detail; 
	public const int PROTOCOL_TYPE = 3010;

	public QueryRedPacketDetail_Re() : base(3010) 
	{
		roleid = 0; 
		packet_detail = new Rpcdata.RedPacketDetail(); 
	}

	public override object Clone() 
	{ 
		QueryRedPacketDetail_Re protocol = new QueryRedPacketDetail_Re(); 

		protocol.roleid	 = roleid; 
		protocol.packet_detail	 = (Rpcdata.RedPacketDetail)packet_detail.Clone(); 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(packet_detail); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		// Without ref, decoding must go into the instance the constructor built, so that instance
		// has to exist when this runs.
		_os_.unmarshal(packet_detail); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 2048;
	}
} //class QueryRedPacketDetail_Re

} //namespace LANRAREL
