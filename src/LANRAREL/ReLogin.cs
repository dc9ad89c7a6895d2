/*
 * Holds protocol type 31 with a role id and a line_id. Clone assigns both, marshal and unmarshal
 * share the roleid-then-line_id order, and SizePolicy accepts sizes up to 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// ReLogin
public class ReLogin : Protocol
{
	public long roleid; 
	public int line_id; 
	public const int PROTOCOL_TYPE = 31;

	public ReLogin() : base(31) 
	{
		roleid = 0; 
		line_id = 0; 
	}

	public override object Clone() 
	{ 
		ReLogin protocol = new ReLogin(); 

		protocol.roleid	 = roleid; 
		protocol.line_id	 = line_id; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(line_id); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref line_id); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		// A size of 128 passes and 129 fails.
		return size <= 128;
	}
} //class ReLogin

} //namespace LANRAREL
