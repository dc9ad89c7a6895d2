public class DlgRedPacketMain : DlgPanel
{
}
