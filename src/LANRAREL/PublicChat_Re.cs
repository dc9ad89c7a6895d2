/*
 * Holds the reply of protocol type 117 with a return code, role id and one-byte channel. Clone
 * assigns the three values, marshal and unmarshal share one order, and SizePolicy accepts sizes up
 * to 1024.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PublicChat_Re
public class PublicChat_Re : Protocol
{
	public int retcode; 
	public long roleid; 
	public byte channel; 
	public const int PROTOCOL_TYPE = 117;

	public PublicChat_Re() : base(117) 
	{
		retcode = 0; 
		roleid = 0; 
		channel = 0; 
	}

	public override object Clone() 
	{ 
		PublicChat_Re protocol = new PublicChat_Re(); 

		protocol.retcode	 = retcode; 
		protocol.roleid	 = roleid; 
		protocol.channel	 = channel; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(retcode); 

		_os_.marshal(roleid); 

		// channel is last here, while PublicChat sends it first.
		_os_.marshal(channel); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref retcode); 

		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref channel); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 1024;
	}
} //class PublicChat_Re

} //namespace LANRAREL
