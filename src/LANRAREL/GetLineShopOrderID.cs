/*
 * Carries an account id, a role id, three integer ids and a goods id as protocol 508. The two
 * Octets fields sit at the start and end of the layout: marshal writes accountid first and
 * goods_id last, and unmarshal must read them at the same positions. Clone calls Octets.Clone for
 * both byte fields and copies the numbers directly.
 */
namespace LANRAREL
{
    public class GetLineShopOrderID : Protocol
    {
        /// <summary>
        /// Allocated in the constructor because unmarshal passes it without ref and fills the
        /// existing object.
        /// </summary>
        public global::LANRAREL.Common.Octets accountid; 
        public long roleid; 
        public int game_id; 
        public int channel_id; 
        public int cluster_id; 
        public global::LANRAREL.Common.Octets goods_id; 
        

        public const int PROTOCOL_TYPE = 508;

        public GetLineShopOrderID() : base(508)
        {
            accountid = new global::LANRAREL.Common.Octets();
            roleid = 0;
            game_id = 0;
            channel_id = 0;
            cluster_id = 0;
            goods_id = new global::LANRAREL.Common.Octets();
            
        }
        
        public override object Clone()
        {
            GetLineShopOrderID o = new GetLineShopOrderID();

            o.accountid = (global::LANRAREL.Common.Octets) this.accountid.Clone();
            o.roleid = this.roleid;
            o.game_id = this.game_id;
            o.channel_id = this.channel_id;
            o.cluster_id = this.cluster_id;
            o.goods_id = (global::LANRAREL.Common.Octets) this.goods_id.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.accountid);
            os.marshal(this.roleid);
            os.marshal(this.game_id);
            os.marshal(this.channel_id);
            os.marshal(this.cluster_id);
            os.marshal(this.goods_id);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            // The Octets fields are read without ref, while the ints and the long use ref.
            // Swapping any two lines here would read bytes into the wrong field.
            os.unmarshal(this.accountid);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.game_id);
            os.unmarshal(ref this.channel_id);
            os.unmarshal(ref this.cluster_id);
            os.unmarshal(this.goods_id);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // Allows sizes up to 2048, twice the 1024 allowed for GetLineShopOrderID_Re; 2049
            // gives false.
            return size <= 2048;
        }
    }
}
