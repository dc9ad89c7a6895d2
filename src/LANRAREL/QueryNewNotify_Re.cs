/*
 * Holds the reply of protocol type 441 with roleid, an int flag and uclient_sid. Clone assigns all
 * three, marshal and unmarshal share one order, and SizePolicy accepts sizes up to 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// QueryNewNotify_Re
public class QueryNewNotify_Re : Protocol
{
	public long roleid; 
	public int flag; 
	public uint uclient_sid; 
	public const int PROTOCOL_TYPE = 441;

	public QueryNewNotify_Re() : base(441) 
	{
		roleid = 0; 
		flag = 0; 
		uclient_sid = 0; 
	}

	public override object Clone() 
	{ 
		QueryNewNotify_Re protocol = new QueryNewNotify_Re(); 

		protocol.roleid	 = roleid; 
		protocol.flag	 = flag; 
		protocol.uclient_sid	 = uclient_sid; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		// flag sits between roleid and uclient_sid, unlike the request, where uclient_sid follows
		// roleid directly.
		_os_.marshal(flag); 

		_os_.marshal(uclient_sid); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref flag); 

		_os_.unmarshal(ref uclient_sid); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 128;
	}
} //class QueryNewNotify_Re

} //namespace LANRAREL
