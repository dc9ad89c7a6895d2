/// <summary>
/// Upgrading the house's base furniture (floor, walls, windows, doors): a base furniture upgrades
/// when its template composes from others (it has a mixture).
/// </summary>
public class UEHomeFunitureUpgradeMan
{
    public bool CanUpgradeBase(uint tid)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
            return false;
        DATA_TYPE dt;
        FURNITURE_CONFIG conf = dataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        if (conf == null || conf.mixture == null)
            return false;
        UEHomeFurnitureType type = (UEHomeFurnitureType)conf.furniture_type;
        bool isBase = type == UEHomeFurnitureType.FLOOR || type == UEHomeFurnitureType.WINDOW || type == UEHomeFurnitureType.DOOR;
        if (!isBase)
            return false;
        foreach (int m in conf.mixture)
        {
            if (m > 0)
                return true;
        }
        return false;
    }
}
