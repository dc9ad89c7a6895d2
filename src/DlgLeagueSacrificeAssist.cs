public class DlgLeagueSacrificeAssist : DlgPanel
{
    public void RefreshHelpTime()
    {
    }

    public void SetHelpInfo(long target_rid, int sacrifice_tid, int token, byte altar_id)
    {
    }
}
