public class DlgBattleRecord : DlgChild
{
    public void UpdateInfo()
    {
    }
}
