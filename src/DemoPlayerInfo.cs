/// <summary>
/// Who a show player (in the role choice, a preview or a player's shadow) looks like.
/// </summary>
public class DemoPlayerInfo
{
    public long pid;
    public int profession;
    public int gender;
    public uint skinId;
    public uint weaponId;
    public int effectLvl;
    public System.Action<BelraVex.UEEntityMessageParam> loadedCallBack;
}
