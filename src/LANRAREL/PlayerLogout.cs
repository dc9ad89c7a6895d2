/*
 * Holds protocol type 23 with a result, role id, gate id, uclient_sid, world_tid and an x, y, z
 * position as floats. Every field is a value type, so Clone is a field-by-field assignment.
 * marshal and unmarshal follow one order, and SizePolicy caps the accepted size at 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PlayerLogout
public class PlayerLogout : Protocol
{
	public int result; 
	public long roleid; 
	public int gate_id; 
	public uint uclient_sid; 
	public int world_tid; 
	public float x; 
	public float y; 
	public float z; 
	public const int PROTOCOL_TYPE = 23;

	public PlayerLogout() : base(23) 
	{
		result = 0; 
		roleid = 0; 
		gate_id = 0; 
		uclient_sid = 0; 
		world_tid = 0; 
		x = 0; 
		y = 0; 
		z = 0; 
	}

	public override object Clone() 
	{ 
		PlayerLogout protocol = new PlayerLogout(); 

		protocol.result	 = result; 
		protocol.roleid	 = roleid; 
		protocol.gate_id	 = gate_id; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.world_tid	 = world_tid; 
		protocol.x	 = x; 
		protocol.y	 = y; 
		protocol.z	 = z; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(result); 

		_os_.marshal(roleid); 

		_os_.marshal(gate_id); 

		_os_.marshal(uclient_sid); 

		_os_.marshal(world_tid); 

		// x, y and z go out in that order after world_tid, and unmarshal reads them in the same
		// order; swapping two lines on only one side swaps those coordinates on decode.
		_os_.marshal(x); 

		_os_.marshal(y); 

		_os_.marshal(z); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref result); 

		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref gate_id); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(ref world_tid); 

		_os_.unmarshal(ref x); 

		_os_.unmarshal(ref y); 

		_os_.unmarshal(ref z); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 128;
	}
} //class PlayerLogout

} //namespace LANRAREL
