/// <summary>
/// Vip row holding an array of PRIVILEGE_INFO, each with one privilege_level.
/// </summary>
public class UIDataVip : UIDataBase
{
    public PRIVILEGE_INFO[] privilegeInfos;

    public class PRIVILEGE_INFO
    {
        public int privilege_level;
    }
}
