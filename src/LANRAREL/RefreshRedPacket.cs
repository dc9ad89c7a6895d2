/*
 * Holds protocol type 3011 with a one-byte channel and one Rpcdata.RedPacketBrief. Clone assigns
 * the brief's own Clone result, and marshal and unmarshal handle channel and then packet_brief.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// RefreshRedPacket
public class RefreshRedPacket : Protocol
{
	public byte channel; 
	public Rpcdata.RedPacketBrief packet_brief; 
	public const int PROTOCOL_TYPE = 3011;

	public RefreshRedPacket() : base(3011) 
	{
		channel = 0; 
		packet_brief = new Rpcdata.RedPacketBrief(); 
	}

	public override object Clone() 
	{ 
		RefreshRedPacket protocol = new RefreshRedPacket(); 

		protocol.channel	 = channel; 
		protocol.packet_brief	 = (Rpcdata.RedPacketBrief)packet_brief.Clone(); 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(channel); 

		_os_.marshal(packet_brief); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref channel); 

		// packet_brief is passed without ref, so any decoded values must go into the instance
		// created in the constructor.
		_os_.unmarshal(packet_brief); 

		return _os_;
	}
} //class RefreshRedPacket

} //namespace LANRAREL
