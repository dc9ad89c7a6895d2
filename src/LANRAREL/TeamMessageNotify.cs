/*
 * Protocol 626 carries a channel byte, a message_type byte, an Octets payload in data, and
 * uclient_sid. Clone gives the copy a cloned payload, and marshal and unmarshal handle the four
 * fields in one order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TeamMessageNotify : Protocol {
	public byte channel;	// 消息发送对象
	public byte message_type;	// message type
	public Octets data;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 626;

	public TeamMessageNotify() : base(PROTOCOL_TYPE) {
	    channel = 0;
	    message_type = 0;
	    data = new Octets();
	    uclient_sid = 0;
	} // TeamMessageNotify

	public override object Clone() {
	    TeamMessageNotify copy = new TeamMessageNotify();
	    copy.channel = channel;
	    copy.message_type = message_type;
	    copy.data = (Octets)data.Clone();
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(channel);
	    os.marshal(message_type);
	    // data goes out as one Octets value after the two bytes; unmarshal reads it back in place
	    // into the existing object.
	    os.marshal(data);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref channel);
	    os.unmarshal(ref message_type);
	    os.unmarshal(data);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 1024, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 1024; }
    } // TeamMessageNotify

}
