/*
 * Holds a reply of protocol type 141 with a return code, ids, a world position, a reason and raw
 * aux_data bytes. marshal and unmarshal walk the eight fields in one fixed order. Clone gives the
 * two object fields copies of their own, and SizePolicy caps the accepted size at 256.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PlayerChangeLine_Re
public class PlayerChangeLine_Re : Protocol
{
	public int retcode; 
	public long roleid; 
	public uint uclient_sid; 
	public int line_id; 
	public Rpcdata.UCoordinate world_pos; 
	public int world_tid; 
	public int reason; 
	public Octets aux_data; 
	public const int PROTOCOL_TYPE = 141;

	public PlayerChangeLine_Re() : base(141) 
	{
		retcode = 0; 
		roleid = 0; 
		uclient_sid = 0; 
		line_id = 0; 
		world_pos = new Rpcdata.UCoordinate(); 
		world_tid = 0; 
		reason = 0; 
		aux_data = new Octets(); 
	}

	public override object Clone() 
	{ 
		PlayerChangeLine_Re protocol = new PlayerChangeLine_Re(); 

		protocol.retcode	 = retcode; 
		protocol.roleid	 = roleid; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.line_id	 = line_id; 
		// world_pos and aux_data are objects, so the copy gets their Clone results rather than the
		// same references; plain assignment would let the copy and the original share them.
		protocol.world_pos	 = (Rpcdata.UCoordinate)world_pos.Clone(); 
		protocol.world_tid	 = world_tid; 
		protocol.reason	 = reason; 
		protocol.aux_data	 = (Octets)aux_data.Clone(); 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(retcode); 

		_os_.marshal(roleid); 

		_os_.marshal(uclient_sid); 

		_os_.marshal(line_id); 

		_os_.marshal(world_pos); 

		_os_.marshal(world_tid); 

		_os_.marshal(reason); 

		_os_.marshal(aux_data); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref retcode); 

		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(ref line_id); 

		// world_pos and aux_data are passed without ref, so unmarshal cannot replace them and any
		// decoded values must go into the instances the constructor created.
		_os_.unmarshal(world_pos); 

		_os_.unmarshal(ref world_tid); 

		_os_.unmarshal(ref reason); 

		_os_.unmarshal(aux_data); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		// Returns true for any size up to and including 256, so 256 passes and 257 fails.
		return size <= 256;
	}
} //class PlayerChangeLine_Re

} //namespace LANRAREL
