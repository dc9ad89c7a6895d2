/// <summary>
/// The red packet window: a tab for the world's packets and one for sending a packet, each opening
/// its own dialog and closing the other's, as the exchange window does.
/// </summary>
public class DlgRedPacketMain : DlgTabMain
{
    public enum RedPacketTab
    {
        WORLD,
        SEND,
    }

    protected override int TabCount { get { return 2; } }

    protected override string TabNameKey { get { return "REDPACKET_TAB"; } }

    public void ClickTab(RedPacketTab tab)
    {
        _gridViewTab.SelectCell((int)tab, true);
    }

    protected override DlgPanel OpenTab(int index)
    {
        switch ((RedPacketTab)index)
        {
            case RedPacketTab.WORLD:
                return UEGlobal.GetUIMan().OpenDialog<DlgRedPacketWorld>(false);
            case RedPacketTab.SEND:
                return UEGlobal.GetUIMan().OpenDialog<DlgRedPacketSend>(false);
        }
        return null;
    }
}
