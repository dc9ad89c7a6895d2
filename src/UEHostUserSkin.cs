/*
 * Tracks the host's unlocked appearance skins and fashions. UnlockedSkinId lists every unlocked
 * id, and UnlockedFashon holds the remaining time of those that expire. Server updates arrive
 * through SetSkinData and OnMsgUnlockSkin, and Tick counts the timed entries down. GetHostSkins
 * narrows the skin list to the host's profession and level. The equip and item checks over that
 * list feed GetCanUnlockSkins, which CheckUnlockSkin turns into quick actions.
 */
using System.Collections.Generic;

public class UEHostUserSkin
{
    public enum SKINTYPE
    {
        //皮肤
        SKIN,
        //时装
        FASHION,
        //都包括
        ALL
    }
    /// <summary>
    /// The skin config's unlock_type is compared against these values; here only EQUIP_UNLOCK is
    /// tested by name.
    /// </summary>
    public enum UNLOCK_TYPE
    {
        EQUIP_UNLOCK = 1,
        ITEM_UNLOCK = 2,
        ITEM_BINDCASH_UNLOCK = 3,
        ITEM_CASH_UNLOCK = 4,
    }
    public enum UNLOCK_TIME_LIMIT
    {
        SEVEN =0,
        THIRTY,
        FOREVER,
    }

    public List<uint> UnlockedSkinId = new List<uint>();
    /// <summary>
    /// Keyed by skin id. The value is the time left, in the units of GetServGMTTime.
    /// </summary>
    public Dictionary<uint, long> UnlockedFashon = new Dictionary<uint, long>();
    private List<UIDataSkin> mHostSkins;
    /// <summary>
    /// These record the profession and level mHostSkins was built for, and GetHostSkins compares
    /// against them.
    /// </summary>
    private int mHostSkinsProf;
    private int mHostSkinsLevel;

    /// <summary>
    /// Holds per-skin arrays, empty ones included, for the life of the object. A skin with no
    /// config is not stored and is looked up again on each call.
    /// </summary>
    private Dictionary<uint, uint[]> mValidEquipIDCache = new Dictionary<uint, uint[]>();
    /// <summary>
    /// Collects Tick time in the same way as the chat skin countdown.
    /// </summary>
    private uint thetime = 0;
	public UEHostUserSkin()
	{

	}

	/// <summary>
	/// Unlike the chat skin version, this does not clear the lists first; a timed skin already
	/// present has its time left updated instead of being added again.
	/// </summary>
	public void SetSkinData(UEGSS2CPlayerSkinData cmd)
	{
		for (int i = 0; i < cmd.count; i++)
		{
            long lost = cmd.skinInfo[i].end_time;
            ushort skinUnlockId = cmd.skinInfo[i].unlock_skin_id;
            // An end_time of -1 marks a permanent unlock.
            if (lost == -1)
            {
                UnlockedSkinId.Add(skinUnlockId);
            }
            else
            {
                int nowTime = UEGlobal.GetGame().GetServGMTTime();
                // Example: end_time 5000 at server time 4700 stores 300. An existing entry is
                // overwritten instead of added.
                long left = lost - nowTime;
                if (left > 0)
                {
                    if (!UnlockedSkinId.Contains(skinUnlockId))
                    {
                        UnlockedSkinId.Add(skinUnlockId);
                    }
                    UnlockedFashon[skinUnlockId] = lost - nowTime;
                }
                else
                {
                    UnlockedFashon.Remove(skinUnlockId);
                    UnlockedSkinId.Remove(skinUnlockId);
                }
            }
		}
	}

    /// <summary>
    /// For unlock_type 1, a notice shows when the skin is first added. For other types, it shows
    /// only when time is -1. A time of -1 also removes any countdown, so the skin becomes
    /// permanent.
    /// </summary>
    public void OnMsgUnlockSkin(uint skinId, long time)
    {
        if (!UnlockedSkinId.Contains(skinId))
        {
			UnlockedSkinId.Add(skinId);
            SKIN_CONFIG config = GetConfig(skinId);
            if (config.unlock_type == 1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_FASHION_GET"), DlgTipMan.MessageType.SPECIAL);
            }            
        }
        if (time == -1)
        {
            UnlockedFashon.Remove(skinId);
            SKIN_CONFIG config = GetConfig(skinId);
            if (config.unlock_type != 1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_FASHION_GET"), DlgTipMan.MessageType.SPECIAL);
            }
            return;
        }
        int nowTime = UEGlobal.GetGame().GetServGMTTime();
        long left = time - nowTime;
        // A time already past removes the skin, even if it was added at the top of this call.
        if (left>0)
        {           
            if (!UnlockedFashon.ContainsKey(skinId))
            {
                UnlockedFashon.Add(skinId, time - nowTime);
            }
            else
            {
                UnlockedFashon[skinId] = time - nowTime;
            }
        }
        else
        {
            UnlockedFashon.Remove(skinId);
            UnlockedSkinId.Remove(skinId);
        }
    }

    /// <summary>
    /// Forever means unlocked with no countdown entry.
    /// </summary>
    public bool IsSkinUnlockFover(uint skinId)
    {
        if (UnlockedSkinId.Contains(skinId))
        {
            long lost = 0;
            if (UnlockedFashon.TryGetValue(skinId, out lost))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public bool IsSkinUnlock(uint skinId)
	{
		return UnlockedSkinId.Contains(skinId);
	}

	/// <summary>
	/// Returns null until the host has a profession and a level. The list is filtered by prof_mask
	/// bit (1 &lt;&lt; Profession) and by required level, then cached. The cache is rebuilt when
	/// the host's level or profession changes.
	/// </summary>
	public List<UIDataSkin> GetHostSkins()
	{
        UEHostPlayer avatar = UEGlobal.GetHostPlayer();
        if (null == avatar || avatar.Profession == 0 || avatar.Level == 0)
		{
			return null;
		}

        if (null == mHostSkins || avatar.Profession != mHostSkinsProf || avatar.Level != mHostSkinsLevel)
        {
            mHostSkinsProf = avatar.Profession;
            mHostSkinsLevel = avatar.Level;
            mHostSkins = new List<UIDataSkin>();
            List<UIDataSkin> raceLstSkin = UIDataUtil.GetLstSkin();
            for (int i = 0; i < raceLstSkin.Count; i++)
            {
                UIDataSkin lstSkin = raceLstSkin[i];
                DATA_TYPE type;
				SKIN_CONFIG config = UEGlobal.GetDataMan().GetData(lstSkin.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as SKIN_CONFIG;
                // Example: Profession 3 needs bit 8 (1 << 3) in prof_mask. A skin with level 20
                // needs the host at level 20 or higher.
                if (config != null && lstSkin != null && (config.prof_mask & (1 << avatar.Profession)) != 0 && lstSkin.level <= avatar.Level)
                {
                    mHostSkins.Add(lstSkin);
                }
            }
        }
        return mHostSkins;
	}

	public SKIN_CONFIG GetConfig(uint skinID)
	{
		DATA_TYPE dataType;
		SKIN_CONFIG config = UEGlobal.GetDataMan().GetData(skinID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SKIN_CONFIG;
		return config;
	}

    /// <summary>
    /// Zero entries are dropped. Example: unlock_equip_ids {101, 0, 205} gives {101, 205}.
    /// </summary>
    public uint[] GetValidEquipIDs(uint skinID)
    {
        uint[] ids = null;
        if (!mValidEquipIDCache.TryGetValue(skinID, out ids))
        {
            SKIN_CONFIG config = GetConfig(skinID);
            if (config == null)
            {
                return null;
            }
            List<uint> equipIDs = new List<uint>();
            for (int i = 0; i < config.unlock_equip_ids.Length; i++)
            {
                if (config.unlock_equip_ids[i] != 0)
                {
                    equipIDs.Add(config.unlock_equip_ids[i]);
                }
            }
            ids = equipIDs.ToArray();
            mValidEquipIDCache.Add(skinID, ids);
        }
       
        return ids;
    }

    /// <summary>
    /// An item counts as worn when equipment FindItem returns a positive value.
    /// </summary>
    public bool IsWearEquip(uint tid)
    {
        return UEGlobal.GetHostEquipment() != null && UEGlobal.GetHostEquipment().FindItem(tid) > 0;
    }

    /// <summary>
    /// True when any equip pack slot holding tid contains equipment the host can use.
    /// </summary>
    public bool FindCanWearItem(uint tid)
    {
        UEInventory packSet = UEGlobal.GetHostEquipPack();
        if (packSet != null)
        {
            List<uint> res = packSet.GetAllItemSlotsByTid(tid);
            if (res != null)
            {
                for (int i = 0; i < res.Count; i++)
                {
                    var iv = packSet.GetItem((int)res[i]) as UEIvtrEquip;
                    if (iv != null)
                    {
                        var canUse = UEGlobal.GetHostPlayer().CanUseEquipment(iv);
                        if (canUse == UEIvtrEquip.EQUIP_STATE.OK)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    public bool IsGetEquip(uint tid)
    {
        return UEGlobal.GetHostPackSet() == null || UEGlobal.GetHostPackSet().FindItem(tid);
    }
       
    /// <summary>
    /// Counts how many of the given equip ids are worn at the moment.
    /// </summary>
    public int GetCurUnlockCount(uint[] requireEquipIDs)
    {
        int count = 0;
        for (int i = 0; i < requireEquipIDs.Length; i++)
		{
            if (IsWearEquip(requireEquipIDs[i]))
            {
                count++;
            }
		}

        return count;
    }

    //item权限可能是其他的
    public bool DoHaveAllItems(uint skinID, SKINTYPE skinType = SKINTYPE.ALL)
    {
        SKIN_CONFIG config = GetConfig(skinID);
        if (config.unlock_type == (uint)UNLOCK_TYPE.EQUIP_UNLOCK)
        {
            if (SKINTYPE.SKIN == skinType || SKINTYPE.ALL == skinType)
            {
                uint[] ids = GetValidEquipIDs(skinID);
                // An equip skin with no valid equip ids falls through and returns false.
                if (ids != null && ids.Length > 0)
                {
                    int curcount = GetCurUnlockCount(ids);
                    return curcount == ids.Length;
                }

            }
            
        }

        if (config.unlock_type != (uint)UNLOCK_TYPE.EQUIP_UNLOCK)
        {
            if (SKINTYPE.FASHION == skinType || SKINTYPE.ALL == skinType)
            {
                UEInventory invt = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
                int n = (int)invt.GetItemTotalNum(config.unlock_item_id);
                return n >= config.unlock_item_num_forever ? true : false;
            }
        }

        return false;
    }

    /// <summary>
    /// Only permanent unlocks are skipped, so a skin unlocked for a limited time can still be
    /// offered for a permanent unlock. An empty list is returned while GetHostSkins gives null.
    /// </summary>
    public List<uint> GetCanUnlockSkins(SKINTYPE skinType = SKINTYPE.ALL)
    {
        List<uint> skins = new List<uint>();
        List<UIDataSkin> hostSkins = GetHostSkins();
        if (hostSkins != null)
        {
            for (int i = 0; i < hostSkins.Count; i++)
            {
                if (hostSkins[i] != null && !IsSkinUnlockFover(hostSkins[i].tid) && DoHaveAllItems(hostSkins[i].tid, skinType))
                {
                    skins.Add(hostSkins[i].tid);
                }
            }
        }
        return skins;
    }

    /// <summary>
    /// Adds one UNLOCK_SKIN quick action per skin found. Returns false without adding any when no
    /// skin qualifies or no quick action manager exists.
    /// </summary>
    public bool CheckUnlockSkin(SKINTYPE skinType = SKINTYPE.ALL)
    {
        List<uint> skins = GetCanUnlockSkins(skinType);
        if (skins == null || skins.Count <= 0)
        {
            return false;
        }
        if (UEGlobal.GetQuickActionMan() == null)
        {
            return false;
        }
        for (int i = 0; i < skins.Count; i++)
        {
            UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.UNLOCK_SKIN, skins[i]);
        }      

        return skins.Count > 0;
    }

    /// <summary>
    /// Runs the same query as CheckUnlockSkin but adds no quick actions.
    /// </summary>
    public bool CanUnlockSkin(SKINTYPE skinType = SKINTYPE.ALL)
    {
        List<uint> skins = GetCanUnlockSkins(skinType);
        if (skins == null || skins.Count <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Searches only the cached list and never builds it, so it returns null until GetHostSkins has
    /// filled the cache.
    /// </summary>
    public UIDataSkin GetSkinData(uint skinId)
    {
        if (null != this.mHostSkins)
        {
            for (int i = 0; i < this.mHostSkins.Count; ++i)
            {
                if (this.mHostSkins[i].tid == skinId)
                {
                    return this.mHostSkins[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same stepping as the chat skin Tick: one unit off each timed entry per step, and
    /// removal once an entry has reached 0.
    /// </summary>
    public void Tick(uint time)
    {
        thetime += time;

        if (thetime >= 1000)
        {
            thetime -= 1000;

            //check unlocked
            for (int i = 0; i < this.UnlockedSkinId.Count; i++)
            {
                long lost = 0;
                if (this.UnlockedFashon.TryGetValue(this.UnlockedSkinId[i], out lost))
                {
                    if (lost > 0)
                    {
                        lost--;
                        if (lost < 0)
                        {
                            lost = 0;
                        }
                        this.UnlockedFashon[this.UnlockedSkinId[i]] = lost;
                    }
                    else
                    {
                        this.UnlockedFashon.Remove(this.UnlockedSkinId[i]);
                        this.UnlockedSkinId.Remove(this.UnlockedSkinId[i]);
                    }
                }
            }
        }
    }
}
