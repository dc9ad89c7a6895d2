/*
 * Protocol 890 carries thirteen fields: ids for sender and receiver, title and context text,
 * location and attachment position and count, both names, a time, a vdata blob and a flag. Title,
 * context, both names and vdata are Octets that Clone copies through their own Clone and unmarshal
 * fills in place; the rest are value types copied directly. marshal and unmarshal share one long
 * fixed order, so any added field must go into both lists at the same position.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class WeddingInvitation : Protocol {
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
	/// <summary>
	/// A long that starts at zero; nothing in this class converts it, so its unit depends on
	/// whoever sets it.
	/// </summary>
	public long time;
	public Octets vdata;
	public uint flag;
	public const int PROTOCOL_TYPE = 890;

	public WeddingInvitation() : base(PROTOCOL_TYPE) {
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
	    time = 0;
	    vdata = new Octets();
	    flag = 0;
	} // WeddingInvitation

	public override object Clone() {
	    WeddingInvitation copy = new WeddingInvitation();
	    copy.roleid = roleid;
	    copy.uclient_sid = uclient_sid;
	    copy.receiver = receiver;
	    copy.title = (Octets)title.Clone();
	    copy.context = (Octets)context.Clone();
	    copy.location = location;
	    copy.attach_obj_pos = attach_obj_pos;
	    copy.attach_obj_num = attach_obj_num;
	    copy.receiver_name = (Octets)receiver_name.Clone();
	    copy.sender_name = (Octets)sender_name.Clone();
	    copy.time = time;
	    copy.vdata = (Octets)vdata.Clone();
	    copy.flag = flag;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    // roleid and uclient_sid lead here, then receiver, the text fields and the attachment
	    // ints; flag is written last.
	    os.marshal(roleid);
	    os.marshal(uclient_sid);
	    os.marshal(receiver);
	    os.marshal(title);
	    os.marshal(context);
	    os.marshal(location);
	    os.marshal(attach_obj_pos);
	    os.marshal(attach_obj_num);
	    os.marshal(receiver_name);
	    os.marshal(sender_name);
	    os.marshal(time);
	    os.marshal(vdata);
	    os.marshal(flag);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref uclient_sid);
	    os.unmarshal(ref receiver);
	    os.unmarshal(title);
	    os.unmarshal(context);
	    os.unmarshal(ref location);
	    os.unmarshal(ref attach_obj_pos);
	    os.unmarshal(ref attach_obj_num);
	    os.unmarshal(receiver_name);
	    os.unmarshal(sender_name);
	    os.unmarshal(ref time);
	    // vdata is read in place into the Octets the constructor allocated, just before the final
	    // flag.
	    os.unmarshal(vdata);
	    os.unmarshal(ref flag);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 409600, negative values included, since the five Octets fields can
	/// vary in length.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 409600; }
    } // WeddingInvitation

}
