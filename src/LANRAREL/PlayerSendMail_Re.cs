/*
 * Holds the reply of protocol type 413 with a return code, role id, uclient_sid, receiver id and
 * the attachment count and position. Clone copies the six value fields directly, marshal and
 * unmarshal share one order, and SizePolicy accepts sizes up to 4096.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PlayerSendMail_Re
public class PlayerSendMail_Re : Protocol
{
	public int retcode; 
	public long roleid; 
	public uint uclient_sid; 
	public long receiver; 
	public int attach_obj_num; 
	public int attach_obj_pos; 
	public const int PROTOCOL_TYPE = 413;

	public PlayerSendMail_Re() : base(413) 
	{
		retcode = 0; 
		roleid = 0; 
		uclient_sid = 0; 
		receiver = 0; 
		attach_obj_num = 0; 
		attach_obj_pos = 0; 
	}

	public override object Clone() 
	{ 
		PlayerSendMail_Re protocol = new PlayerSendMail_Re(); 

		protocol.retcode	 = retcode; 
		protocol.roleid	 = roleid; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.receiver	 = receiver; 
		protocol.attach_obj_num	 = attach_obj_num; 
		protocol.attach_obj_pos	 = attach_obj_pos; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(retcode); 

		_os_.marshal(roleid); 

		_os_.marshal(uclient_sid); 

		_os_.marshal(receiver); 

		// Here attach_obj_num is written before attach_obj_pos, the reverse of PlayerSendMail.
		// unmarshal reads them in this same order, so the order must not be changed to match the
		// request on only one side.
		_os_.marshal(attach_obj_num); 

		_os_.marshal(attach_obj_pos); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref retcode); 

		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(ref receiver); 

		_os_.unmarshal(ref attach_obj_num); 

		_os_.unmarshal(ref attach_obj_pos); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 4096;
	}
} //class PlayerSendMail_Re

} //namespace LANRAREL
