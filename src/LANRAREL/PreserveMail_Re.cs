/*
 * Holds the reply of protocol type 411 with a leading retcode followed by the roleid, uclient_sid,
 * mail_id and preserve fields of PreserveMail. Clone assigns the five value fields, marshal and
 * unmarshal keep one order, and SizePolicy accepts sizes up to 128.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PreserveMail_Re
public class PreserveMail_Re : Protocol
{
	public int retcode; 
	public long roleid; 
	public uint uclient_sid; 
	public ushort mail_id; 
	public byte preserve; 
	public const int PROTOCOL_TYPE = 411;

	public PreserveMail_Re() : base(411) 
	{
		retcode = 0; 
		roleid = 0; 
		uclient_sid = 0; 
		mail_id = 0; 
		preserve = 0; 
	}

	public override object Clone() 
	{ 
		PreserveMail_Re protocol = new PreserveMail_Re(); 

		protocol.retcode	 = retcode; 
		protocol.roleid	 = roleid; 
		protocol.uclient_sid	 = uclient_sid; 
		protocol.mail_id	 = mail_id; 
		protocol.preserve	 = preserve; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		// retcode comes first; the remaining four fields follow in PreserveMail's order, which
		// unmarshal mirrors.
		_os_.marshal(retcode); 

		_os_.marshal(roleid); 

		_os_.marshal(uclient_sid); 

		_os_.marshal(mail_id); 

		_os_.marshal(preserve); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref retcode); 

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
} //class PreserveMail_Re

} //namespace LANRAREL
