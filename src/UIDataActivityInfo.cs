/// <summary>
/// UI data row from an ActivityInfo element, holding one dungeonTeamID.
/// </summary>
public class UIDataActivityInfo : UIDataBase
{
    public uint dungeonTeamID;
}
