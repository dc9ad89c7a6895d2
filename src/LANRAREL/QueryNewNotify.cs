/*
 * Holds protocol type 440 with just a role id and uclient_sid. Clone assigns both, marshal writes
 * roleid and then uclient_sid, unmarshal reads them in that order, and SizePolicy accepts sizes up
 * to 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// QueryNewNotify
public class QueryNewNotify : Protocol
{
	public long roleid; 
	public uint uclient_sid; 
	/// <summary>
	/// Kept equal to the value passed to base in the constructor.
	/// </summary>
	public const int PROTOCOL_TYPE = 440;

	public QueryNewNotify() : base(440) 
	{
		roleid = 0; 
		uclient_sid = 0; 
	}

	public override object Clone() 
	{ 
		QueryNewNotify protocol = new QueryNewNotify(); 

		protocol.roleid	 = roleid; 
		protocol.uclient_sid	 = uclient_sid; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(uclient_sid); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref uclient_sid); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 128;
	}
} //class QueryNewNotify

} //namespace LANRAREL
