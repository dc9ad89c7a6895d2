/// <summary>
/// UI data row from an Exchange element; its strings may become localized text.
/// </summary>
public class UIDataExchange : UIDataBase
{
    public int shop_tid;
    public int limitTaskId;
    public string taskPos;
    public string taskErro;
}
