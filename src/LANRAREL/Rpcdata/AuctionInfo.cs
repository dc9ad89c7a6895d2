/*
 * Carries one auction record of twelve values, mostly numbers plus an Octets role_name, and
 * serializes them in declaration order; Clone copies the numbers and clones role_name.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class AuctionInfo : LANRAREL.Common.MarshalData
    {
        public uint auction_id;
        public long roleid;
        public uint item_id;
        public int item_location;
        public uint item_pos;
        public long end_time;
        public uint price;
        public uint count;
        public uint cost;
        public LANRAREL.Common.Octets role_name;
        public long buyer;
        public float auction_tax;

        /// <summary>
        /// role_name is the only field needing an object, created here so unmarshal can fill it in
        /// place; every numeric field starts at zero.
        /// </summary>
        public AuctionInfo() { auction_id = (uint)0;roleid = (long)0;item_id = (uint)0;item_location = (int)0;item_pos = (uint)0;end_time = (long)0;price = (uint)0;count = (uint)0;cost = (uint)0;role_name = new LANRAREL.Common.Octets();buyer = (long)0;auction_tax = (float)0;}
        public override object Clone()
        {
            AuctionInfo ret = new AuctionInfo();
            ret.auction_id = this.auction_id;
            ret.roleid = this.roleid;
            ret.item_id = this.item_id;
            ret.item_location = this.item_location;
            ret.item_pos = this.item_pos;
            ret.end_time = this.end_time;
            ret.price = this.price;
            ret.count = this.count;
            ret.cost = this.cost;
            // role_name is taken from Octets.Clone rather than assigned, so the copy does not hold
            // this instance's reference.
            ret.role_name = (LANRAREL.Common.Octets)this.role_name.Clone();
            ret.buyer = this.buyer;
            ret.auction_tax = this.auction_tax;
            return ret;
        }
        /// <summary>
        /// Field order defines the layout: auction_id, roleid, item_id, item_location, item_pos,
        /// end_time, price, count, cost, role_name, buyer, auction_tax; unmarshal must follow the
        /// same sequence.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(auction_id);
            os.marshal(roleid);
            os.marshal(item_id);
            os.marshal(item_location);
            os.marshal(item_pos);
            os.marshal(end_time);
            os.marshal(price);
            os.marshal(count);
            os.marshal(cost);
            os.marshal(role_name);
            os.marshal(buyer);
            os.marshal(auction_tax);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.auction_id);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.item_id);
            os.unmarshal(ref this.item_location);
            os.unmarshal(ref this.item_pos);
            os.unmarshal(ref this.end_time);
            os.unmarshal(ref this.price);
            os.unmarshal(ref this.count);
            os.unmarshal(ref this.cost);
            // role_name is passed without ref because it is an object filled in place, unlike the
            // value-type fields around it, which are read by ref.
            os.unmarshal(this.role_name);
            os.unmarshal(ref this.buyer);
            os.unmarshal(ref this.auction_tax);
            return os;
        }
    }
}
