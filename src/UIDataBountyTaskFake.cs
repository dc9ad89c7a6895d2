/// <summary>
/// BountyTaskFake row: taskId, adventureLV, bgIcon and traceCondition.
/// </summary>
public class UIDataBountyTaskFake : UIDataBase
{
    public int taskId;
    public int adventureLV;
    public string bgIcon;
    public int traceCondition;
}
