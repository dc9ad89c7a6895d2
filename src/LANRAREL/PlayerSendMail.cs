/*
 * Holds protocol type 412 with a role id, uclient_sid, a receiver id, title and context bytes, an
 * attachment position and count, two names and a vdata blob. marshal and unmarshal process the
 * eleven fields in one shared order. Clone assigns fresh clones for the five Octets fields, and
 * SizePolicy allows up to 102400, the largest limit in these files.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PlayerSendMail
public class PlayerSendMail : Protocol
{
	public long roleid; 
	public uint uclient_sid; 
	public long receiver; 
	public Octets title; 
	public Octets context; 
	public int location; 
	public int attach_obj_pos; 
	public int attach_obj_num; 
	public Octets receiver_name; 
	public Octets sender_name; 
	public Octets vdata; 
	public const int PROTOCOL_TYPE = 412;

	public PlayerSendMail() : base(412) 
	{
		roleid = 0; 
		uclient_sid = 0; 
		receiver = 0; 
		title = new Octets(); 
		context = new Octets(); 
		location = 0; 
		attach_obj_pos = 0; 
		attach_obj_num = 0; 
		receiver_name = new Octets(); 
		sender_name = new Octets(); 
		vdata = new Octets(); 
	}

	public override object Clone() 
	{ 
		PlayerSendMail protocol = new PlayerSendMail(); 

		protocol.roleid	 = roleid; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.receiver	 = receiver; 
		protocol.title	 = (Octets)title.Clone(); 
		protocol.context	 = (Octets)context.Clone(); 
		protocol.location	 = location; 
		protocol.attach_obj_pos	 = attach_obj_pos; 
		protocol.attach_obj_num	 = attach_obj_num; 
		protocol.receiver_name	 = (Octets)receiver_name.Clone(); 
		protocol.sender_name	 = (Octets)sender_name.Clone(); 
		protocol.vdata	 = (Octets)vdata.Clone(); 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(uclient_sid); 

		_os_.marshal(receiver); 

		// title and context sit between receiver and location, and unmarshal reads them at the
		// same points; moving one on only one side misaligns every field read after it.
		_os_.marshal(title); 

		_os_.marshal(context); 

		_os_.marshal(location); 

		_os_.marshal(attach_obj_pos); 

		_os_.marshal(attach_obj_num); 

		_os_.marshal(receiver_name); 

		_os_.marshal(sender_name); 

		_os_.marshal(vdata); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(ref receiver); 

		_os_.unmarshal(title); 

		_os_.unmarshal(context); 

		_os_.unmarshal(ref location); 

		_os_.unmarshal(ref attach_obj_pos); 

		_os_.unmarshal(ref attach_obj_num); 

		_os_.unmarshal(receiver_name); 

		_os_.unmarshal(sender_name); 

		_os_.unmarshal(vdata); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		// A size of 102400 passes and 102401 fails.
		return size <= 102400;
	}
} //class PlayerSendMail

} //namespace LANRAREL
