public class DlgDungeonRandom : DlgPanel
{
    public void RefreshRegisterState()
    {
    }

    public void RefreshTask()
    {
    }
}
