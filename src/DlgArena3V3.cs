public class DlgArena3V3 : DlgPanel
{
    public void RefreshRegisterState()
    {
    }

    public void UpdateArenaInfo()
    {
    }
}
