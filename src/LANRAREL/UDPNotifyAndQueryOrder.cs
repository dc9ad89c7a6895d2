/*
 * Protocol 513 carries accountid, roleid and cluster_id, then token, orderid, goods_id, clientid
 * and sign as Octets. Clone gives each Octets field its own Clone result and copies roleid and
 * cluster_id directly. marshal and unmarshal share one order, and unmarshal fills each Octets in
 * place in the objects the constructor allocated.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class UDPNotifyAndQueryOrder : Protocol {
	public Octets accountid;	// account id
	public long roleid;	// role id
	public int cluster_id;	// cluster id 区号
	public Octets token;
	public Octets orderid;
	public Octets goods_id;	// 商品编号
	public Octets clientid;
	public Octets sign;
	public const int PROTOCOL_TYPE = 513;

	public UDPNotifyAndQueryOrder() : base(PROTOCOL_TYPE) {
	    accountid = new Octets();
	    roleid = 0;
	    cluster_id = 0;
	    token = new Octets();
	    orderid = new Octets();
	    goods_id = new Octets();
	    clientid = new Octets();
	    sign = new Octets();
	} // UDPNotifyAndQueryOrder

	public override object Clone() {
	    UDPNotifyAndQueryOrder copy = new UDPNotifyAndQueryOrder();
	    copy.accountid = (Octets)accountid.Clone();
	    copy.roleid = roleid;
	    copy.cluster_id = cluster_id;
	    copy.token = (Octets)token.Clone();
	    copy.orderid = (Octets)orderid.Clone();
	    copy.goods_id = (Octets)goods_id.Clone();
	    copy.clientid = (Octets)clientid.Clone();
	    copy.sign = (Octets)sign.Clone();
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(accountid);
	    os.marshal(roleid);
	    // cluster_id comes right after roleid here, whereas in UDPQueryOrder token follows roleid
	    // directly, so the two layouts differ from the third field on.
	    os.marshal(cluster_id);
	    os.marshal(token);
	    os.marshal(orderid);
	    os.marshal(goods_id);
	    os.marshal(clientid);
	    os.marshal(sign);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(accountid);
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref cluster_id);
	    os.unmarshal(token);
	    os.unmarshal(orderid);
	    os.unmarshal(goods_id);
	    os.unmarshal(clientid);
	    os.unmarshal(sign);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 2048, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 2048; }
    } // UDPNotifyAndQueryOrder

}
