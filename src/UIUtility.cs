using System.IO;
using UnityEngine;

/// <summary>
/// Helpers that many dialogs share: icon names, time and level texts, the item hovers, the main
/// UI's visibility and the comparison of an equipment with the one worn in its slot.
/// </summary>
public class UIUtility
{
    public const string DUNGEON_TEXTURE_PATH = "Interface&Atlas&Textures&Texture_Dungeon&";

    // An icon's sprite is named after the icon file, without its folders and extension.
    public static string GetIconName(uint iconPathID)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        string path = dataMan != null ? dataMan.GetPathByID(iconPathID) : null;
        if (string.IsNullOrEmpty(path))
        {
            return string.Empty;
        }
        return Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
    }

    // 75 gives "01:15", 3675 gives "01:01:15".
    public static string TimeToString(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }

        int hours = seconds / 3600;
        int minutes = seconds % 3600 / 60;
        int secs = seconds % 60;
        if (hours > 0)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, secs);
        }
        return string.Format("{0:D2}:{1:D2}", minutes, secs);
    }

    // A time length in whole days, a part of a day counting as one.
    public static string TimeLengthToString(int seconds)
    {
        int days = (Mathf.Max(0, seconds) + 86399) / 86400;
        return days.ToString();
    }

    public static string GetLevelText(int level)
    {
        return "Lv." + level;
    }

    public static void AppendDebugID(UILabel label, int id)
    {
        if (label != null && UEGlobal.GetConfig() != null && UEGlobal.GetConfig().DebugSet.showID)
        {
            label.text = label.text + "(" + id + ")";
        }
    }

    public static bool CheckPlayerLevel(int level)
    {
        if (UEGlobal.GetHostPlayerLevel() >= level)
        {
            return true;
        }

        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("LV_OPEN"), level.ToString()));
        return false;
    }

    // Text from the data files writes a new line as "\n".
    public static string ParseText(string text)
    {
        return string.IsNullOrEmpty(text) ? string.Empty : text.Replace("\\n", "\n");
    }

    public static Texture LoadDungeonSprite(string name)
    {
        if (string.IsNullOrEmpty(name) || BelraVex.BelraVexRoot.ResMgr == null)
        {
            return null;
        }
        return BelraVex.BelraVexRoot.ResMgr.GetAsset(DUNGEON_TEXTURE_PATH + name) as Texture;
    }

    public static void ShowOrHideMainUI(bool show)
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            dlgMain.Show(show);
        }
    }

    // A task's cell: its name, how far the host is with it and, where the cell has one, a mark
    // while its award can be taken.
    public static void SetTaskCell(DlgGridCell cell, uint id)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        UETaskDef.UETask taskTemp = taskMan != null ? taskMan.GetTaskTempByID(id) : null;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel state = cell.GetCellComponent<UILabel>(1);
        UISprite award = cell.GetCellComponent<UISprite>(2);
        if (name != null)
        {
            name.text = taskTemp != null ? taskMan.GetTaskNameStringByID(taskTemp.taskName, taskTemp.taskId) : string.Empty;
        }
        if (state != null)
        {
            state.text = hostTask != null ? hostTask.GetTaskCompleteDes(id) : string.Empty;
        }
        if (award != null)
        {
            award.gameObject.SetActive(hostTask != null && hostTask.CanGetTaskAward(id));
        }
    }

    public static void ShowIvtrItemHover(uint tid, DlgEquipHover.From from)
    {
        ShowIvtrItemHover(UEIvtrItem.CreateItem(tid, 0, 1), from, EQUIPMENT_SLOT.INVALID);
    }

    public static void ShowIvtrItemHover(UEIvtrItem item, DlgEquipHover.From from, EQUIPMENT_SLOT equipmentSlot, int equipPackSlot = -1)
    {
        if (item == null)
        {
            return;
        }

        UEIvtrEquip equip = item as UEIvtrEquip;
        if (equip != null)
        {
            DlgEquipHover equipHover = UEGlobal.GetUIMan().OpenDialog<DlgEquipHover>(false);
            if (equipHover != null)
            {
                equipHover.Init(equip, from, equipmentSlot, equipPackSlot);
            }
            return;
        }

        DlgItemHover itemHover = UEGlobal.GetUIMan().OpenDialog<DlgItemHover>(false);
        if (itemHover != null)
        {
            itemHover.Init(item, equipPackSlot);
        }
    }

    // The equipment that the host wears in the slot that equip goes to; none when equip is that one.
    public static UEIvtrEquip GetDestEquip(UEIvtrEquip equip)
    {
        if (equip == null)
        {
            return null;
        }

        UEIvtrEquip worn = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, (int)equip.GetEquipSlot()) as UEIvtrEquip;
        return worn == equip ? null : worn;
    }

    // Better: the host can wear it and it gives more fight power than what he wears in its slot.
    public static bool IsEquipBetter(UEIvtrEquip equip)
    {
        if (equip == null || !equip.CanEquippedToHost())
        {
            return false;
        }

        UEIvtrEquip worn = GetDestEquip(equip);
        return worn == null || equip.GetFinalFightPower(true) > worn.GetFinalFightPower(true);
    }

    // Offers to wear each equipment of the pack that is better than the one worn.
    public static void CheckBetterEquip()
    {
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        UEQuickActionMan quickMan = UEGlobal.GetQuickActionMan();
        if (pack == null || quickMan == null)
        {
            return;
        }

        for (int i = 0; i < pack.GetSize(); i++)
        {
            if (IsEquipBetter(pack.GetItem(i, false) as UEIvtrEquip))
            {
                quickMan.AddNewAction(UEQuickActionMan.ActionType.NEW_EQUIP, i);
            }
        }
    }
}
