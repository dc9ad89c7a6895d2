/// <summary>
/// UI data row from a FeederTask element, holding one task_id.
/// </summary>
public class UIDataFeederTask : UIDataBase
{
    public int task_id;
}
