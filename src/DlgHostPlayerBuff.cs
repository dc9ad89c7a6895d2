public class DlgHostPlayerBuff : DlgChild
{
    public void RefreshBuffUI()
    {
    }
}
