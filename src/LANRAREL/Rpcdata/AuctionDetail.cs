/*
 * Pairs an AuctionInfo with a RoleItem; marshal and unmarshal handle info before item, and Clone
 * copies each through its own Clone.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class AuctionDetail : LANRAREL.Common.MarshalData
    {
        public AuctionInfo info;
        public RoleItem item;

        /// <summary>
        /// unmarshal reads into these two instances in place, so they must exist before it is
        /// called.
        /// </summary>
        public AuctionDetail() { info = new AuctionInfo();item = new RoleItem();}
        public override object Clone()
        {
            AuctionDetail ret = new AuctionDetail();
            ret.info = (AuctionInfo)this.info.Clone();
            ret.item = (RoleItem)this.item.Clone();
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(info);
            os.marshal(item);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(this.info);
            os.unmarshal(this.item);
            return os;
        }
    }
}
