/*
 * Protocol 512 carries accountid, roleid, token, orderid, clientid and sign. Five of the six are
 * Octets, which Clone copies through their own Clone and unmarshal fills in place in the objects
 * the constructor allocated.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class UDPQueryOrder : Protocol {
	public Octets accountid;	// account id
	public long roleid;	// role id
	public Octets token;
	public Octets orderid;
	public Octets clientid;
	public Octets sign;
	public const int PROTOCOL_TYPE = 512;

	public UDPQueryOrder() : base(PROTOCOL_TYPE) {
	    accountid = new Octets();
	    roleid = 0;
	    token = new Octets();
	    orderid = new Octets();
	    clientid = new Octets();
	    sign = new Octets();
	} // UDPQueryOrder

	public override object Clone() {
	    UDPQueryOrder copy = new UDPQueryOrder();
	    copy.accountid = (Octets)accountid.Clone();
	    copy.roleid = roleid;
	    copy.token = (Octets)token.Clone();
	    copy.orderid = (Octets)orderid.Clone();
	    copy.clientid = (Octets)clientid.Clone();
	    copy.sign = (Octets)sign.Clone();
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(accountid);
	    os.marshal(roleid);
	    // token follows roleid directly; unmarshal reads the fields in this same order.
	    os.marshal(token);
	    os.marshal(orderid);
	    os.marshal(clientid);
	    os.marshal(sign);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(accountid);
	    os.unmarshal(ref roleid);
	    os.unmarshal(token);
	    os.unmarshal(orderid);
	    os.unmarshal(clientid);
	    os.unmarshal(sign);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 2048, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 2048; }
    } // UDPQueryOrder

}
