/*
 * Holds protocol type 861 with two role ids and two names, old and new combo and rank values for
 * each of the two roles, battle_result, uclient_sid and a signed-byte is_ko. Clone assigns the
 * thirteen value fields and gives the two Octets names copies of their own. marshal and unmarshal
 * walk all fifteen fields in one order, and SizePolicy accepts sizes up to 512.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PvpLadderEventNotify
public class PvpLadderEventNotify : Protocol
{
	public long attacker; 
	public long defender; 
	public Octets attacker_name; 
	public Octets defender_name; 
	public int attacker_old_combo; 
	public int attacker_new_combo; 
	public int attacker_old_rank; 
	public int attacker_new_rank; 
	public int defender_old_combo; 
	public int defender_new_combo; 
	public int defender_old_rank; 
	public int defender_new_rank; 
	public int battle_result; 
	public uint uclient_sid; 
	public sbyte is_ko; 
	public const int PROTOCOL_TYPE = 861;

	public PvpLadderEventNotify() : base(861) 
	{
		attacker = 0; 
		defender = 0; 
		attacker_name = new Octets(); 
		defender_name = new Octets(); 
		attacker_old_combo = 0; 
		attacker_new_combo = 0; 
		attacker_old_rank = 0; 
		attacker_new_rank = 0; 
		defender_old_combo = 0; 
		defender_new_combo = 0; 
		defender_old_rank = 0; 
		defender_new_rank = 0; 
		battle_result = 0; 
		uclient_sid = 0; 
		is_ko = 0; 
	}

	public override object Clone() 
	{ 
		PvpLadderEventNotify protocol = new PvpLadderEventNotify(); 

		protocol.attacker	 = attacker; 
		protocol.defender	 = defender; 
		// The two name fields are Octets, so each gets its own Clone result instead of sharing the
		// source's reference.
		protocol.attacker_name	 = (Octets)attacker_name.Clone(); 
		protocol.defender_name	 = (Octets)defender_name.Clone(); 
		protocol.attacker_old_combo	 = attacker_old_combo; 
		protocol.attacker_new_combo	 = attacker_new_combo; 
		protocol.attacker_old_rank	 = attacker_old_rank; 
		protocol.attacker_new_rank	 = attacker_new_rank; 
		protocol.defender_old_combo	 = defender_old_combo; 
		protocol.defender_new_combo	 = defender_new_combo; 
		protocol.defender_old_rank	 = defender_old_rank; 
		protocol.defender_new_rank	 = defender_new_rank; 
		protocol.battle_result	 = battle_result; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.is_ko	 = is_ko; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(attacker); 

		_os_.marshal(defender); 

		_os_.marshal(attacker_name); 

		_os_.marshal(defender_name); 

		// The eight int fields go first-role combo old then new, then rank old then new, and then
		// the same four for the second role. They share one type, so reordering them on one side
		// alone still reads but assigns values to the wrong fields.
		_os_.marshal(attacker_old_combo); 

		_os_.marshal(attacker_new_combo); 

		_os_.marshal(attacker_old_rank); 

		_os_.marshal(attacker_new_rank); 

		_os_.marshal(defender_old_combo); 

		_os_.marshal(defender_new_combo); 

		_os_.marshal(defender_old_rank); 

		_os_.marshal(defender_new_rank); 

		_os_.marshal(battle_result); 

		_os_.marshal(uclient_sid); 

		// is_ko is an sbyte, unlike the byte fields in the other files, and marshal and unmarshal
		// pick their overloads by that type.
		_os_.marshal(is_ko); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref attacker); 

		_os_.unmarshal(ref defender); 

		_os_.unmarshal(attacker_name); 

		_os_.unmarshal(defender_name); 

		_os_.unmarshal(ref attacker_old_combo); 

		_os_.unmarshal(ref attacker_new_combo); 

		_os_.unmarshal(ref attacker_old_rank); 

		_os_.unmarshal(ref attacker_new_rank); 

		_os_.unmarshal(ref defender_old_combo); 

		_os_.unmarshal(ref defender_new_combo); 

		_os_.unmarshal(ref defender_old_rank); 

		_os_.unmarshal(ref defender_new_rank); 

		_os_.unmarshal(ref battle_result); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(ref is_ko); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		// A size of 512 passes and 513 fails.
		return size <= 512;
	}
} //class PvpLadderEventNotify

} //namespace LANRAREL
