using System.Collections.Generic;

/// <summary>
/// The buffs of another player or NPC that have an icon: one cell a buff with its icon and level.
/// </summary>
public class DlgElsePlayerBuff : DlgBuffList
{
    public void SetBuffInfo(List<BuffInfo> buffs)
    {
        ShowBuffs(buffs);
    }
}
