/*
 * Holds protocol type 111 with two one-byte values, a name and role id for each of src and dst,
 * and msg and data byte fields. The Octets fields get fresh copies in Clone. marshal and unmarshal
 * interleave names and role ids in one shared order, and SizePolicy accepts sizes up to 1024.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PrivateChat
public class PrivateChat : Protocol
{
	public byte emotion; 
	public byte src_vip; 
	public Octets src_name; 
	public long src_roleid; 
	public Octets dst_name; 
	public long dst_roleid; 
	public Octets msg; 
	public Octets data; 
	public const int PROTOCOL_TYPE = 111;

	public PrivateChat() : base(111) 
	{
		emotion = 0; 
		src_vip = 0; 
		src_name = new Octets(); 
		src_roleid = 0; 
		dst_name = new Octets(); 
		dst_roleid = 0; 
		msg = new Octets(); 
		data = new Octets(); 
	}

	public override object Clone() 
	{ 
		PrivateChat protocol = new PrivateChat(); 

		protocol.emotion	 = emotion; 
		protocol.src_vip	 = src_vip; 
		protocol.src_name	 = (Octets)src_name.Clone(); 
		protocol.src_roleid	 = src_roleid; 
		protocol.dst_name	 = (Octets)dst_name.Clone(); 
		protocol.dst_roleid	 = dst_roleid; 
		protocol.msg	 = (Octets)msg.Clone(); 
		protocol.data	 = (Octets)data.Clone(); 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(emotion); 

		_os_.marshal(src_vip); 

		// Each name comes before its role id, src first and then dst. unmarshal follows the same
		// sequence, so the src pair must stay ahead of the dst pair on both sides.
		_os_.marshal(src_name); 

		_os_.marshal(src_roleid); 

		_os_.marshal(dst_name); 

		_os_.marshal(dst_roleid); 

		_os_.marshal(msg); 

		_os_.marshal(data); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref emotion); 

		_os_.unmarshal(ref src_vip); 

		_os_.unmarshal(src_name); 

		_os_.unmarshal(ref src_roleid); 

		_os_.unmarshal(dst_name); 

		_os_.unmarshal(ref dst_roleid); 

		_os_.unmarshal(msg); 

		_os_.unmarshal(data); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 1024;
	}
} //class PrivateChat

} //namespace LANRAREL
