/*
 * Holds protocol type 410 with a role id, uclient_sid, a two-byte mail_id and a one-byte preserve
 * value. Clone assigns each value field, marshal and unmarshal keep one order, and SizePolicy
 * accepts sizes up to 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PreserveMail
public class PreserveMail : Protocol
{
	public long roleid; 
	public uint uclient_sid; 
	public ushort mail_id; 
	public byte preserve; 
	public const int PROTOCOL_TYPE = 410;

	public PreserveMail() : base(410) 
	{
		roleid = 0; 
		uclient_sid = 0; 
		mail_id = 0; 
		preserve = 0; 
	}

	public override object Clone() 
	{ 
		PreserveMail protocol = new PreserveMail(); 

		protocol.roleid	 = roleid; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.mail_id	 = mail_id; 
		protocol.preserve	 = preserve; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(roleid); 

		_os_.marshal(uclient_sid); 

		// mail_id is a ushort and preserve is a byte, so their narrower marshal overloads are
		// picked by type.
		_os_.marshal(mail_id); 

		_os_.marshal(preserve); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref roleid); 

		_os_.unmarshal(ref uclient_sid); 

		_os_.unmarshal(ref mail_id); 

		_os_.unmarshal(ref preserve); 

		return _os_;
	}

	internal override bool SizePolicy(int size) 
	{ 
		return size <= 128;
	}
} //class PreserveMail

} //namespace LANRAREL
