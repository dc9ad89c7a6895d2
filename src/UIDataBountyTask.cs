/// <summary>
/// UI data row from a BountyTask element, naming one taskID.
/// </summary>
public class UIDataBountyTask : UIDataBase
{
    public int taskID;
}
