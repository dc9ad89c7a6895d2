/// <summary>
/// UI data row from a DailyTaskConf element, holding an idList string.
/// </summary>
public class UIDataDailyTaskConf : UIDataBase
{
    public string idList;
}
