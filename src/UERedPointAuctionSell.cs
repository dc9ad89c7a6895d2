//================================
// 功能类：拍卖行出售
//
// 条件：自己上架的物品有卖出的（拍卖通知或自己的店铺里有已售出的格子）；
// 标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointAuctionSell
//================================
public class UERedPointAuctionSell : UERedPointBase {

    public UERedPointAuctionSell() {

    }

    public override bool CanShow() {
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        // A missing auction manager counts as nothing sold. With no buttons collected below, the
        // point has nowhere to appear even when this is true.
        return man != null && man.HaveSoldAuction;
    }

    protected override void SetRedPointBtns() {
    }
}
