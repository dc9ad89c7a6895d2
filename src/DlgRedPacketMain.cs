/// <summary>
/// The red packet window: a tab for the world's packets and one for sending a packet, each opening
/// its own dialog and closing the other's, as the exchange window does.
/// </summary>
public class DlgRedPacketMain : DlgPanel
{
    public enum RedPacketTab
    {
        WORLD,
        SEND,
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
            names[i] = UEGlobal.GetString("REDPACKET_TAB" + (i + 1));
        }
        mChildDlgs = new DlgPanel[TAB_COUNT];
        _gridViewTab.Init(names, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    public void ClickTab(RedPacketTab tab)
    {
        _gridViewTab.SelectCell((int)tab, true);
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

        if (index == (int)RedPacketTab.WORLD)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketWorld>(false);
        }
        else if (index == (int)RedPacketTab.SEND)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketSend>(false);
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
