/*
 * GetList casts every row of group 0 of a type's table into a new list, and the GetLst methods,
 * GetConstantConf and the saved-dialog filters build on it. GetLstDungeons instead walks the
 * numbered groups of the Dungeon table, and GetGeneralLimit looks up one row by key. The casts
 * hold because UIDataMan files each row under the UIDataType named like its UIData class. Each
 * call builds fresh lists, so adding to or removing from one leaves the tables alone, though the
 * rows in it are the loaded objects themselves.
 */
using System.Collections.Generic;

/// <summary>
/// Typed views of the UIDataMan tables. A table that is not loaded gives an empty list.
/// </summary>
public static class UIDataUtil
{
    /// <summary>
    /// Only group 0 is read, because GetDataDic is called with its default group.
    /// </summary>
    private static List<T> GetList<T>(UIDataType type) where T : UIDataBase
    {
        List<T> list = new List<T>();
        UIDataMan man = UEGlobal.GetUIDataMan();
        // A missing UIDataMan is treated like a table that was never loaded.
        Dictionary<int, UIDataBase> table = man == null ? null : man.GetDataDic(type);
        if (table != null)
        {
            // The list follows the Dictionary's enumeration order, which the Dictionary type does
            // not tie to id order.
            foreach (UIDataBase row in table.Values)
            {
                list.Add((T)row);
            }
        }
        return list;
    }

    /// <summary>
    /// Each of these gives group 0 of its table; rows that a group attribute puts in another group
    /// are not in these lists.
    /// </summary>
    public static List<UIDataAchievement> GetLstAchievement() { return GetList<UIDataAchievement>(UIDataType.Achievement); }
    public static List<UIDataAdventure> GetLstAdventure() { return GetList<UIDataAdventure>(UIDataType.Adventure); }
    public static List<UIDataAutoReBornForbid> GetLstAutoReborn() { return GetList<UIDataAutoReBornForbid>(UIDataType.AutoReBornForbid); }
    public static List<UIDataBountyTask> GetLstBountyTask() { return GetList<UIDataBountyTask>(UIDataType.BountyTask); }
    public static List<UIDataBountyTaskFake> GetLstBountyTaskFake() { return GetList<UIDataBountyTaskFake>(UIDataType.BountyTaskFake); }
    public static List<UIDataCampBattleMapPoint> GetLstCampBattleMapPoint() { return GetList<UIDataCampBattleMapPoint>(UIDataType.CampBattleMapPoint); }
    public static List<UIDataChatSkin> GetLstChatSkin() { return GetList<UIDataChatSkin>(UIDataType.ChatSkin); }
    public static List<UIDataDailyTaskConf> GetLstDailyTaskConf() { return GetList<UIDataDailyTaskConf>(UIDataType.DailyTaskConf); }
    public static List<UIDataFeederTask> GetLstFeederTask() { return GetList<UIDataFeederTask>(UIDataType.FeederTask); }
    public static List<UIDataHomeFurniture> GetLstHomeFurniture() { return GetList<UIDataHomeFurniture>(UIDataType.HomeFurniture); }
    public static List<UIDataHorcrux> GetLstHorcrux() { return GetList<UIDataHorcrux>(UIDataType.Horcrux); }
    public static List<UIDataIvtrItem> GetLstIvtrItem() { return GetList<UIDataIvtrItem>(UIDataType.IvtrItem); }
    public static List<UIDataMount> GetLstMount() { return GetList<UIDataMount>(UIDataType.Mount); }
    public static List<UIDataRedPointLevel> GetLstRedPointLevel() { return GetList<UIDataRedPointLevel>(UIDataType.RedPointLevel); }
    public static List<UIDataSkill> GetLstSkill() { return GetList<UIDataSkill>(UIDataType.Skill); }
    public static List<UIDataSkin> GetLstSkin() { return GetList<UIDataSkin>(UIDataType.Skin); }
    public static List<UIDataUnLock> GetLstUnLock() { return GetList<UIDataUnLock>(UIDataType.UnLock); }
    public static List<UIDataVip> GetLstVip() { return GetList<UIDataVip>(UIDataType.Vip); }
    public static List<UIDataWhatsNew> GetLstWhatsNew() { return GetList<UIDataWhatsNew>(UIDataType.WhatsNew); }
    public static List<UIDataWing> GetLstWing() { return GetList<UIDataWing>(UIDataType.Wing); }

    /// <summary>
    /// The dungeon table of each group, groups 0, 1, ... up to the first missing one.
    /// </summary>
    public static List<List<UIDataDungeon>> GetLstDungeons()
    {
        // groups.Count doubles as the number of the next group to fetch.
        List<List<UIDataDungeon>> groups = new List<List<UIDataDungeon>>();
        UIDataMan man = UEGlobal.GetUIDataMan();
        Dictionary<int, UIDataBase> table;
        // With groups 0 and 1 added, the loop asks for group 2 and stops at the first number with
        // no table, so group 3 is never reached when group 2 is missing. A null UIDataMan gives an
        // empty result.
        while (man != null && (table = man.GetDataDic(UIDataType.Dungeon, groups.Count)) != null)
        {
            List<UIDataDungeon> list = new List<UIDataDungeon>();
            foreach (UIDataBase row in table.Values)
            {
                list.Add((UIDataDungeon)row);
            }
            groups.Add(list);
        }
        return groups;
    }

    public static UIDataConstantConf GetConstantConf()
    {
        // This is the first row in enumeration order; an empty or unloaded table gives null.
        List<UIDataConstantConf> list = GetList<UIDataConstantConf>(UIDataType.ConstantConf);
        return list.Count > 0 ? list[0] : null;
    }

    /// <summary>
    /// limitId is the row's key: its id, or its position in group 0 when its element had no id
    /// attribute. A missing table or key gives null.
    /// </summary>
    public static UIDataGeneralLimit GetGeneralLimit(int limitId)
    {
        UIDataMan man = UEGlobal.GetUIDataMan();
        Dictionary<int, UIDataBase> table = man == null ? null : man.GetDataDic(UIDataType.GeneralLimit);
        UIDataBase row;
        return table != null && table.TryGetValue(limitId, out row) ? (UIDataGeneralLimit)row : null;
    }

    public static List<string> GetDlgsSavedOnBtnClose()
    {
        List<string> dlgs = new List<string>();
        // Rows with onBtnClose true add their dlgName; a dialog named by two rows is listed twice.
        foreach (UIDataSaveDlg row in GetList<UIDataSaveDlg>(UIDataType.SaveDlg))
        {
            if (row.onBtnClose)
            {
                dlgs.Add(row.dlgName);
            }
        }
        return dlgs;
    }

    /// <summary>
    /// Dialogs kept open across a load while the host's level is at most their onLoadMaxLevel.
    /// </summary>
    public static List<string> GetDlgsSavedOnLoad(int level)
    {
        List<string> dlgs = new List<string>();
        foreach (UIDataSaveDlg row in GetList<UIDataSaveDlg>(UIDataType.SaveDlg))
        {
            // Inclusive bound: a row with onLoadMaxLevel 30 is kept for level 30 and dropped for
            // level 31.
            if (level <= row.onLoadMaxLevel)
            {
                dlgs.Add(row.dlgName);
            }
        }
        return dlgs;
    }
}
