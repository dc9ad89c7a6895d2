/// <summary>
/// A dungeon of the dungeon list: its team dungeon's name, a mark while the host is signed up for
/// it, and the experience and money of the last wipeout of its single dungeon.
/// </summary>
public class DlgDungeonCell : DlgGridCell
{
    private UIDataDungeon mData;

    public UIDataDungeon Data
    {
        get { return mData; }
    }

    public void SetData(UIDataDungeon data)
    {
        mData = data;
        UEDungeon dungeon = UEGlobal.GetDungeon();
        UILabel name = GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = data != null && dungeon != null ? dungeon.GetNameWithDiffculty(UEDataUtil.GetDungeonConfig((uint)data.mp_id)) : string.Empty;
        }
        RefreshTeamRegisterInfo();
    }

    public void RefreshTeamRegisterInfo()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        UISprite registered = GetCellComponent<UISprite>(1);
        if (registered != null)
        {
            registered.gameObject.SetActive(mData != null && man != null && man.IsRegisteDungeon(mData.mp_id, UETeamPlatformBaseMan.ClientPlatformType.TEAM_INSTANCE));
        }
    }

    public void ResultOfWipeout(UEGSS2CInstanceWipeoutRe gsCmdMsg)
    {
        if (gsCmdMsg == null || gsCmdMsg.result == null)
        {
            return;
        }
        UILabel exp = GetCellComponent<UILabel>(2);
        UILabel money = GetCellComponent<UILabel>(3);
        if (exp != null)
        {
            exp.text = (gsCmdMsg.result.battle_exp + gsCmdMsg.result.evaluate_exp).ToString();
        }
        if (money != null)
        {
            money.text = (gsCmdMsg.result.battle_money + gsCmdMsg.result.evaluate_money).ToString();
        }
    }
}
