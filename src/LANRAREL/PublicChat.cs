/*
 * Holds protocol type 114 with three one-byte values, a role id, uclient_sid, and msg and data
 * byte fields. Clone copies the two Octets through their Clone, marshal and unmarshal share one
 * order, and SizePolicy accepts sizes up to 2048.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PublicChat
public class PublicChat : Protocol
{
	public byte channel; 
	public byte emotion; 
	public byte src_vip; 
	public long roleid; 
	public uint uclient_sid; 
	public Octets msg; 
	public Octets data; 
	public const int PROTOCOL_TYPE = 114;

	public PublicChat() : base(114) 
	{
		channel = 0; 
		emotion = 0; 
		src_vip = 0; 
		roleid = 0; 
		uclient_sid = 0; 
		msg = new Octets(); 
		data = new Octets(); 
	}

	public override object Clone() 
	{ 
		PublicChat protocol = new PublicChat(); 

		protocol.channel	 = channel; 
		protocol.emotion	 = emotion; 
		protocol.src_vip	 = src_vip; 
		protocol.roleid	 = roleid; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.msg	 = (Octets)msg.Clone(); 
		protocol.data	 = (Octets)data.Clone(); 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		// channel, emotion and src_vip all use the same byte overload. Swapping two of them on one
		// side would not show up as a type change, yet it would hand each value to the wrong
		// field.
		_os_.marshal(channel); 

		_os_.marshal(emotion); 

		_os_.marshal(src_vip); 

		_os_.marshal(roleid); 

		_os_.marshal(uclient_sid); 

		_os_.marshal(msg); 

		_os_.marshal(data); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref channel); 

		_os_.unmarshal(ref emotion); 

		_os_.unmarshal(ref src_vip); 

		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(msg); 

		_os_.unmarshal(data); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 2048;
	}
} //class PublicChat

} //namespace LANRAREL
