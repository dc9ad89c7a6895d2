/// <summary>
/// A DlgPanel subclass exposing TaskRefresh, which takes a uint id.
/// </summary>
public class DlgWelfareTaskSingle : DlgPanel
{
    public void TaskRefresh(uint id)
    {
    }
}
