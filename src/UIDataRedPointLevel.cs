/// <summary>
/// RedPointLevel row with one int per feature, task_limit through wing_limit, listed by
/// GetLstRedPointLevel.
/// </summary>
public class UIDataRedPointLevel : UIDataBase
{
    public int task_limit;
    public int battle_limit;
    public int ChaosWar_limit;
    public int horcrux_limit;
    public int equip_reinforce_limit;
    public int league_skill_limit;
    public int mount_limit;
    public int welfare_sign_in;
    public int wing_limit;
}
