/*
 * Three byte settings, price_sort, quality_sort and level_sort, copied as plain values by Clone
 * and written and read in that same order by marshal and unmarshal.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class AuctionSortType : LANRAREL.Common.MarshalData
    {
        public byte price_sort;
        public byte quality_sort;
        public byte level_sort;

        public AuctionSortType() { price_sort = (byte)0;quality_sort = (byte)0;level_sort = (byte)0;}
        public override object Clone()
        {
            AuctionSortType ret = new AuctionSortType();
            ret.price_sort = this.price_sort;
            ret.quality_sort = this.quality_sort;
            ret.level_sort = this.level_sort;
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            // Keep this order identical to unmarshal; a reader expecting quality_sort first would
            // receive price_sort's value.
            os.marshal(price_sort);
            os.marshal(quality_sort);
            os.marshal(level_sort);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.price_sort);
            os.unmarshal(ref this.quality_sort);
            os.unmarshal(ref this.level_sort);
            return os;
        }
    }
}
