/// <summary>
/// The host's buffs that have an icon: one cell a buff with its icon and level.
/// </summary>
public class DlgHostPlayerBuff : DlgBuffList
{
    public void RefreshBuffUI()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        ShowBuffs(host != null ? host.LstBuffInfo : null);
    }
}
