/// <summary>
/// A team matched for a dungeon: the dungeon's name above the members of the match.
/// </summary>
public class DlgTeamMatch : DlgPlatformMatch
{
    public UILabel _dungeonLabel;

    protected override UETeamPlatformBaseMan GetPlatformMan()
    {
        return UEGlobal.GetTeamDungeonMan();
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshDungeonInfo();
    }

    public void RefreshDungeonInfo()
    {
        LANRAREL.PlatformTeamInvite invite = GetMatch();
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (_dungeonLabel != null)
        {
            _dungeonLabel.text = invite == null || dungeon == null ? string.Empty : dungeon.GetNameWithDiffculty(UEDataUtil.GetDungeonConfig((uint)invite.tid));
        }
        RefreshMemberState();
        RefreshBtnState();
    }
}
