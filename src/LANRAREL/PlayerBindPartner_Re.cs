/*
 * Holds a reply of protocol type 3056 with a return code and two role ids. marshal writes retcode,
 * bind_rid and bound_rid in that order, and unmarshal reads them back in the same order. A field
 * added to one method must be added at the same place in the other.
 */
namespace LANRAREL
{
using LANRAREL.Common;

// PlayerBindPartner_Re
public class PlayerBindPartner_Re : Protocol
{
	public int retcode; 
	public long bind_rid; 
	public long bound_rid; 
	public const int PROTOCOL_TYPE = 3056;

	public PlayerBindPartner_Re() : base(3056) 
	{
		retcode = 0; 
		bind_rid = 0; 
		bound_rid = 0; 
	}

	public override object Clone() 
	{ 
		PlayerBindPartner_Re protocol = new PlayerBindPartner_Re(); 

		protocol.retcode	 = retcode; 
		protocol.bind_rid	 = bind_rid; 
		protocol.bound_rid	 = bound_rid; 

		return protocol; 
	} 

	public override OctetsStream marshal(OctetsStream _os_)
	{
		_os_.marshal(retcode); 

		_os_.marshal(bind_rid); 

		_os_.marshal(bound_rid); 

		return _os_;
	}

	public override OctetsStream unmarshal(OctetsStream _os_) 
	{ 
		_os_.unmarshal(ref retcode); 

		_os_.unmarshal(ref bind_rid); 

		_os_.unmarshal(ref bound_rid); 

		return _os_;
	}
} //class PlayerBindPartner_Re

} //namespace LANRAREL
