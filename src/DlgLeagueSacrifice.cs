public class DlgLeagueSacrifice : DlgPanel
{
    public void CompleteAltar(long altar_id, long helper_id, UESacrificeMan.SacrificeState state)
    {
    }

    public void RefreshInfo()
    {
    }
}
