/*
 * Answers the order id request as protocol 509 with a return code, the account id, the role id,
 * the goods id and an order id. marshal and unmarshal keep the order retcode, accountid, roleid,
 * goods_id, order_id. Clone calls Clone on each of the three Octets fields.
 */
namespace LANRAREL
{
    public class GetLineShopOrderID_Re : Protocol
    {
        public int retcode; 
        public global::LANRAREL.Common.Octets accountid; 
        public long roleid; 
        public global::LANRAREL.Common.Octets goods_id; 
        /// <summary>
        /// Starts as a new Octets from the constructor and is filled in place by unmarshal, which
        /// passes it without ref.
        /// </summary>
        public global::LANRAREL.Common.Octets order_id; 
        

        public const int PROTOCOL_TYPE = 509;

        public GetLineShopOrderID_Re() : base(509)
        {
            retcode = 0;
            accountid = new global::LANRAREL.Common.Octets();
            roleid = 0;
            goods_id = new global::LANRAREL.Common.Octets();
            order_id = new global::LANRAREL.Common.Octets();
            
        }
        
        public override object Clone()
        {
            GetLineShopOrderID_Re o = new GetLineShopOrderID_Re();

            // Value fields are assigned directly, while the three Octets fields go through Clone
            // and a cast back from object.
            o.retcode = this.retcode;
            o.accountid = (global::LANRAREL.Common.Octets) this.accountid.Clone();
            o.roleid = this.roleid;
            o.goods_id = (global::LANRAREL.Common.Octets) this.goods_id.Clone();
            o.order_id = (global::LANRAREL.Common.Octets) this.order_id.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.accountid);
            os.marshal(this.roleid);
            os.marshal(this.goods_id);
            os.marshal(this.order_id);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(this.accountid);
            os.unmarshal(ref this.roleid);
            os.unmarshal(this.goods_id);
            os.unmarshal(this.order_id);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 1024; 1025 or more gives false.
            return size <= 1024;
        }
    }
}
