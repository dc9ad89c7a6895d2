/*
 * Protocol 899 carries accountid and token as Octets with a long roleid between them, and it has
 * no uclient_sid field. Clone copies both Octets through their own Clone.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TokenRefresh : Protocol {
	public Octets accountid;
	public long roleid;
	public Octets token;
	public const int PROTOCOL_TYPE = 899;

	public TokenRefresh() : base(PROTOCOL_TYPE) {
	    accountid = new Octets();
	    roleid = 0;
	    token = new Octets();
	} // TokenRefresh

	public override object Clone() {
	    TokenRefresh copy = new TokenRefresh();
	    copy.accountid = (Octets)accountid.Clone();
	    copy.roleid = roleid;
	    copy.token = (Octets)token.Clone();
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(accountid);
	    os.marshal(roleid);
	    os.marshal(token);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    // Both Octets fields are read in place into objects the constructor allocated.
	    os.unmarshal(accountid);
	    os.unmarshal(ref roleid);
	    os.unmarshal(token);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 102400, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 102400; }
    } // TokenRefresh

}
