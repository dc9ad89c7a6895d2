/// <summary>
/// Dungeon row; UIDataUtil.GetLstDungeons lists these per group attribute value.
/// </summary>
public class UIDataDungeon : UIDataBase
{
    public int sp_id;
    public int mp_id;
}
