public class DlgHorcruxMain : DlgPanel
{
    public int curHorcIndex;
}
