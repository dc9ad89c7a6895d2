/*
 * Holds a request of protocol type 1129 with a role id, a one-byte camp, a fight value, a cluster
 * id, an account id as raw bytes and a one-byte level. marshal and unmarshal share one field
 * order. Clone copies the accountid bytes through their own Clone, and SizePolicy accepts sizes up
 * to 1024.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PlayerEnterCamp
public class PlayerEnterCamp : Protocol
{
	public long roleid; 
	public byte camp; 
	public uint fight_value; 
	public int cluster_id; 
	public Octets accountid; 
	public byte level; 
	public const int PROTOCOL_TYPE = 1129;

	public PlayerEnterCamp() : base(1129) 
	{
		roleid = 0; 
		camp = 0; 
		fight_value = 0; 
		cluster_id = 0; 
		accountid = new Octets(); 
		level = 0; 
	}

	public override object Clone() 
	{ 
		PlayerEnterCamp protocol = new PlayerEnterCamp(); 

		protocol.roleid	 = roleid; 
		protocol.camp	 = camp; 
		protocol.fight_value	 = fight_value; 
		protocol.cluster_id	 = cluster_id; 
		protocol.accountid	 = (Octets)accountid.Clone(); 
		protocol.level	 = level; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		// camp and level are bytes, so the byte overload of marshal is chosen for them; changing
		// their types changes what is written and what unmarshal expects to read.
		_os_.marshal(camp); 

		_os_.marshal(fight_value); 

		_os_.marshal(cluster_id); 

		_os_.marshal(accountid); 

		_os_.marshal(level); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref camp); 

		_os_.unmarshal(ref fight_value); 

		_os_.unmarshal(ref cluster_id); 

		_os_.unmarshal(accountid); 

		_os_.unmarshal(ref level); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 1024;
	}
} //class PlayerEnterCamp

} //namespace LANRAREL
