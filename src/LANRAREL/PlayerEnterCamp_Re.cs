/*
 * Holds the reply of protocol type 1130 with a return code, role id, cluster id and uclient_sid.
 * All four are plain values, so Clone just assigns each field. marshal and unmarshal keep the same
 * four-field order, and SizePolicy accepts sizes up to 1024.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PlayerEnterCamp_Re
public class PlayerEnterCamp_Re : Protocol
{
	public int retcode; 
	public long roleid; 
	public int cluster_id; 
	/// <summary>
	/// Declared int here, so marshal and unmarshal pick their int overloads for it.
	/// </summary>
	public int uclient_sid; 
	public const int PROTOCOL_TYPE = 1130;

	public PlayerEnterCamp_Re() : base(1130) 
	{
		retcode = 0; 
		roleid = 0; 
		cluster_id = 0; 
		uclient_sid = 0; 
	}

	public override object Clone() 
	{ 
		PlayerEnterCamp_Re protocol = new PlayerEnterCamp_Re(); 

		protocol.retcode	 = retcode; 
		protocol.roleid	 = roleid; 
		protocol.cluster_id	 = cluster_id; 
		protocol.uclient_sid	 = uclient_sid; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(retcode); 

		_os_.marshal(roleid); 

		_os_.marshal(cluster_id); 

		_os_.marshal(uclient_sid); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref retcode); 

		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref cluster_id); 

		_os_.unmarshal(ref uclient_sid); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 1024;
	}
} //class PlayerEnterCamp_Re

} //namespace LANRAREL
