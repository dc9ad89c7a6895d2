public class DlgRedPacketReceiver : DlgChild
{
    public void Init(RedPacketInfo info)
    {
    }
}
