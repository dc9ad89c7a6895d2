/*
 * Seven byte fields, copied one by one in Clone and written and read in declaration order by
 * marshal and unmarshal.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class AuctionFilterInfo : LANRAREL.Common.MarshalData
    {
        public byte item_level_l;
        public byte item_level_u;
        public byte item_quality_l;
        public byte item_quality_u;
        public byte item_class0;
        public byte item_class1;
        public byte item_class2;

        /// <summary>
        /// All seven start at zero, so a new instance marshals as seven zero values until a caller
        /// sets them.
        /// </summary>
        public AuctionFilterInfo() { item_level_l = (byte)0;item_level_u = (byte)0;item_quality_l = (byte)0;item_quality_u = (byte)0;item_class0 = (byte)0;item_class1 = (byte)0;item_class2 = (byte)0;}
        public override object Clone()
        {
            AuctionFilterInfo ret = new AuctionFilterInfo();
            ret.item_level_l = this.item_level_l;
            ret.item_level_u = this.item_level_u;
            ret.item_quality_l = this.item_quality_l;
            ret.item_quality_u = this.item_quality_u;
            ret.item_class0 = this.item_class0;
            ret.item_class1 = this.item_class1;
            ret.item_class2 = this.item_class2;
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            // This order must match unmarshal exactly, because each value is read back by
            // position; swapping two lines here alone would put, for example, item_level_u's value
            // into item_level_l on the reading side.
            os.marshal(item_level_l);
            os.marshal(item_level_u);
            os.marshal(item_quality_l);
            os.marshal(item_quality_u);
            os.marshal(item_class0);
            os.marshal(item_class1);
            os.marshal(item_class2);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Each field is read by ref directly into this instance, in the same sequence marshal
            // wrote them.
            os.unmarshal(ref this.item_level_l);
            os.unmarshal(ref this.item_level_u);
            os.unmarshal(ref this.item_quality_l);
            os.unmarshal(ref this.item_quality_u);
            os.unmarshal(ref this.item_class0);
            os.unmarshal(ref this.item_class1);
            os.unmarshal(ref this.item_class2);
            return os;
        }
    }
}
