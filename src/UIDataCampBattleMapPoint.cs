/// <summary>
/// UI data row from a CampBattleMapPoint element, with Index and PointType.
/// </summary>
public class UIDataCampBattleMapPoint : UIDataBase
{
    public int Index;
    public int PointType;
}
