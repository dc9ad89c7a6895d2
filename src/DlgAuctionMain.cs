/// <summary>
/// The auction window: a tab for buying (the search's lots) and one for the host's own stall,
/// each opening its own dialog and closing the other's, as the exchange window does.
/// </summary>
public class DlgAuctionMain : DlgPanel
{
    public enum AuctionTab
    {
        BUY,
        SELL,
    }

    public const int TAB_COUNT = 2;

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        string[] names = new string[TAB_COUNT];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = UEGlobal.GetString("AUCTION_TAB" + (i + 1));
        }
        mChildDlgs = new DlgPanel[TAB_COUNT];
        _gridViewTab.Init(names, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }

        if (index == (int)AuctionTab.BUY)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgAuctionFilter>(false);
        }
        else if (index == (int)AuctionTab.SELL)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgAuctionSell>(false);
        }
    }

    public override void Close()
    {
        base.Close();

        for (int i = 0; mChildDlgs != null && i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }
}
