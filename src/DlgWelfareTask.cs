/// <summary>
/// A DlgPanel subclass exposing TaskRefresh, which takes a uint id.
/// </summary>
public class DlgWelfareTask : DlgPanel
{
    public void TaskRefresh(uint id)
    {
    }
}
