/// <summary>
/// One red packet of the world's list; mInfo is the packet it shows.
/// </summary>
public class DlgRedPacketDisplayCell : DlgGridCell
{
    public RedPacketInfo mInfo;

    public void Init(RedPacketInfo info)
    {
        mInfo = info;
    }
}
