/// <summary>
/// GeneralLimit row, fetched by its key through UIDataUtil.GetGeneralLimit(limitId).
/// </summary>
public class UIDataGeneralLimit : UIDataBase
{
    public int limitLv;
    public int limitTask;
    public int limitAdventureLevel;
}
