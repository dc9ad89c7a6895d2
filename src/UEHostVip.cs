/*
 * Stores the host's VIP level, cash and received-gift bitmask through UpdateInfo. Static helpers
 * read VIP_CONFIG.level_conf, which is indexed by VIP level, for experience multipliers.
 * GetFirstExpHaveAddition finds the lowest level with a ratio above 1.0, and IsMyVipHaveExpAddtion
 * compares the host's level with it. GetShowExpString shows the host's own bonus when it has one.
 * Otherwise it shows the bonus at that first level.
 */
using System;
using System.Collections.Generic;

public class UEHostVip
{
    #region attribute
    public int VipLevel { get; private set; }
    public int CashAdd { get; private set; }
    public int VipGiftReceived { get; private set; }//bitmask
    #endregion

    /// <summary>
    /// Each value picks which ratio field of a level_conf entry is read.
    /// </summary>
    public enum EXP_RATIO
    {
        BOUNTY_EXP_RATIO,      // 悬赏任务 经验倍率
        COMPENSATE_EXT_RATIO, //资源找回 获得额外双倍
    }

    public UEHostVip() 
    { 
        
    }

    /// <summary>
    /// The whole state is replaced in one call, and the level byte widens to int.
    /// </summary>
    public void UpdateInfo(byte level, int cash, int gift)
    {
        this.VipLevel = level;
        this.CashAdd = cash;
        this.VipGiftReceived = gift;
    }

    /// <summary>
    /// Returns 0 when the config is missing or no level qualifies, the same value as when level 0
    /// itself qualifies.
    /// </summary>
    public static int GetFirstExpHaveAddition(EXP_RATIO type)
    {
        VIP_CONFIG vipConfig = UEDataUtil.GetVipConfig();
        if (vipConfig != null && vipConfig.level_conf != null)
        {
            for (int i = 0; i < vipConfig.level_conf.Length; i++)
            {
                switch (type)
                {
                    case EXP_RATIO.BOUNTY_EXP_RATIO:
                        if (vipConfig.level_conf[i].bounty_exp_ratio > 1.0f)
                        {
                            return i;
                        }
                        break;
                    case EXP_RATIO.COMPENSATE_EXT_RATIO:
                        if (vipConfig.level_conf[i].compensate_ext_ratio > 1.0f)
                        {
                            return i;
                        }
                        break;
                    default:
                        break;
                }               
            }
        }

        return 0;
    }

    /// <summary>
    /// vipLevel is used directly as the level_conf index. A ratio of 1.0 means no bonus.
    /// </summary>
    public static float GetExpAddition(EXP_RATIO type, int vipLevel)
    {
        VIP_CONFIG vipConfig = UEDataUtil.GetVipConfig();
        if (vipConfig != null && vipConfig.level_conf != null)
        {
            switch (type)
            {
                case EXP_RATIO.BOUNTY_EXP_RATIO:
                    return vipConfig.level_conf[vipLevel].bounty_exp_ratio;
                case EXP_RATIO.COMPENSATE_EXT_RATIO:
                    return vipConfig.level_conf[vipLevel].compensate_ext_ratio;                  
                default:
                    break;
            }

        }

        return 1.0f;
    }

    public static string GetShowExpString(EXP_RATIO type)
    {
        // A missing VIP object counts as level 0.
        int vipLevel = UEGlobal.GetVipInfo() == null ? 0 : UEGlobal.GetVipInfo().VipLevel;
        int firstLevel = UEHostVip.GetFirstExpHaveAddition(type);
        float factor = 1.0f;
        if (IsMyVipHaveExpAddtion(type))
        {
            factor = UEHostVip.GetExpAddition(type, vipLevel);
        }
        else
        {
            factor = UEHostVip.GetExpAddition(type, firstLevel);
        }

        // Example: factor 1.5 gives "+50%", and 1.125 gives "+12.5%", since "0.#" keeps at most
        // one decimal.
        return "+" + ((factor - 1.0f) * 100.0f).ToString("0.#") + "%";
    }

    public static bool IsMyVipHaveExpAddtion(EXP_RATIO type)
    {
        int vipLevel = UEGlobal.GetVipInfo() == null ? 0 : UEGlobal.GetVipInfo().VipLevel;
        int firstLevel = UEHostVip.GetFirstExpHaveAddition(type);
        // The check compares levels only and does not read the ratio at the host's level.
        if (vipLevel >= firstLevel)
        {
            return true;
        }

        return false;
    }

    public static string GetVipIconName(int level)
    {
        List<UIDataVip> lstVip = UIDataUtil.GetLstVip();
        // This checks the requested level against the list length, as the index used below is
        // level.
        if (level >= lstVip.Count)
        {
            return null;
        }
       
        // The icon comes from the privilege_level of the first privilege entry for that level.
        return UIUtility.GetIconName((uint)lstVip[level].privilegeInfos[0].privilege_level);
    }
}
