/*
 * Wraps one of the local player's skills. InitSkill runs through CreateSkill or RefreshEssence. It
 * fetches the skill's essence record by ID, caches up to 16 perform processes in slot order until
 * the first zero process ID, and builds per-level learning tables. Instance queries read that
 * cached state. Most questions also have static overloads that fetch the essence or process from
 * the global skill manager by ID, and many numeric or flag fields are read by expression index
 * through the skill expression manager. Levels, cooldowns, readiness and descriptions draw on
 * global host objects, and a shared five-entry perfusion table holds addon values set from server
 * messages.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using LANRAREL;

public class UESkill
{
    public enum Buff_Type
    {
        MUST_FAIL = 0,
        MUST_COVER,
        COVER_IF_LONGER,
        COVER_IF_STRONGER,
        INDEPENDENT,
        COMOLUTIVE,
        RESET_TIME,
    };

    /// <summary>
    /// IsShowEnchantBar in this class only ever sets PRAY or CHARGE. NONE is the starting value a
    /// caller passes in when no bar has been chosen yet.
    /// </summary>
    public enum ENCHANTBAR_TYPE
    {
        NONE = 0,
        PRAY = 1,
        CHARGE = 2,
        CHANNEL = 3,
    };

    /// <summary>
    /// Filled by the instance IsShowEnchantBar. performTime holds the perform's duration. extraTime
    /// holds the max charge time for CHARGE bars and 0 otherwise. positivePrg is not written
    /// anywhere in this class.
    /// </summary>
    public class ENCHANTBAR_INFO
    {
        public ENCHANTBAR_TYPE type;
        public ulong performTime;
        public ulong extraTime;
        public byte positivePrg;
    }

    /// <summary>
    /// Per-level learning requirements, indexed by the target skill level and built by GetSkillSeq.
    /// Index 0 stays zero, index 1 holds the unlock requirements, and levels 2 to 63 come from the
    /// learn record's upgrade arrays.
    /// </summary>
    protected class SkillSeq
    {
        public int[] learn_pre_level_sq = new int[64];
        public int[] learn_pre_item_sq = new int[64];
        public int[] learn_exp_force_sq = new int[64];
        public int[] learn_exp_money_sq = new int[64];
    }

    /// <summary>
    /// Null until InitSkill succeeds. Most instance accessors read it without a null check, so they
    /// need a skill created through CreateSkill.
    /// </summary>
    protected SkillExpTypes.SKILL_ESSENCE mSkillEssence;
    protected SkillSeq mSkillSeq;
    /// <summary>
    /// Filled in slot order by InitSkill. Slots after the first zero process ID stay null. The
    /// length of 16 matches the 0..15 bounds used by GetProcessID.
    /// </summary>
    protected SkillExpTypes.SKILL_PROCESS[] mSkillProcess = new SkillExpTypes.SKILL_PROCESS[16];
    /// <summary>
    /// -1 means no current perform, so GetCurrProcess and the default-index action getters return
    /// null or -1 until SetCurrProcessIndex is called.
    /// </summary>
    protected int mCurProcessIndex = -1;
    protected int mSkillID;
    protected uint mPhase;
    protected int mBaseLevel;
    protected int mAddonLevel;
    /// <summary>
    /// When positive, this caps the level computed by GetSkillLevel.
    /// </summary>
    protected int mServerMaxLevel;
    /// <summary>
    /// When positive, this replaces the computed level outright for non-item skills; see
    /// GetSkillLevel.
    /// </summary>
    protected int mServerOverlayLevel;
    protected string mDesc;
    protected bool mItemSkill;
    /// <summary>
    /// Shared by all skills and keyed by perform ID. RecordPerformTime and GetPerformTimeFromMap
    /// both use it directly, so it must be assigned before either runs.
    /// </summary>
    protected static Dictionary<int, int> mPerformTimeMap;
    /// <summary>
    /// Handed to every action name and time lookup on the chosen process; set through SetParam.
    /// </summary>
    protected float[] mActParam;

    public class PerfusionSKillData
    {
        public int Tid1;
        public int Tid2;
        public int SkillType;
        public int AddonValue;
    }

    /// <summary>
    /// Builds the table lazily on first read. Later reads return the same array until
    /// OnPerfusionAllData rebuilds it.
    /// </summary>
    public static PerfusionSKillData[] perfusionData
    {
        get
        {
            if (mPerfusionData == null)
            {
                InitSkillPerfusionData();
            }
            return mPerfusionData;
        }
    }

    /// <summary>
    /// Five entries, one per perfusion skill type 0 to 4, with the type equal to the array index.
    /// </summary>
    private static PerfusionSKillData[] mPerfusionData;

    public UESkill()
    {
    }

    /// <summary>
    /// Stores the caller's array reference, so later changes the caller makes to that array show up
    /// in the action lookups.
    /// </summary>
    public void SetParam(float[] actParam)
    {
        mActParam = actParam;
    }

    /// <summary>
    /// No range check here; an out-of-range index just makes GetCurrProcess return null.
    /// </summary>
    public void SetCurrProcessIndex(int currProcessIndex)
    {
        mCurProcessIndex = currProcessIndex;
    }

    /// <summary>
    /// A negative index, the default, means the current perform. Returns null when the chosen slot
    /// is empty or out of range.
    /// </summary>
    public string GetActName(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc=GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.action.GetName(mActParam);
        }
        return null;
    }

    /// <summary>
    /// Returns -1 when no process is found, so callers can tell "no perform" apart from a
    /// zero-length action.
    /// </summary>
    public int GetActTime(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.action.GetActionTime(mActParam);
        }
        return -1;
    }

    /// <summary>
    /// Same selection rule as GetActName, but reads the servant_action of the process.
    /// </summary>
    public string GetServantActName(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.servant_action.GetName(mActParam);
        }
        return null;
    }
    public int GetServantActTime(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.servant_action.GetActionTime(mActParam);
        }
        return -1;
    }

    /// <summary>
    /// Same selection rule as GetActName, but reads the following_action of the process.
    /// </summary>
    public string GetFollowingActName(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.following_action.GetName(mActParam);
        }
        return null;
    }
    public int  GetFollowingActTime(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.following_action.GetActionTime(mActParam);
        }
        return -1;
    }

    /// <summary>
    /// Same selection rule as GetActName, but reads the victim_action of the process.
    /// </summary>
    public string GetVictimActName(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.victim_action.GetName(mActParam);
        }
        return null;
    }
    public int GetVictimActTime(int processIndex = -1)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetValideProcess(processIndex);
        if (proc != null)
        {
            return proc.victim_action.GetActionTime(mActParam);
        }
        return -1;
    }

    /// <summary>
    /// An explicit slot is used when processIndex is zero or more; otherwise mCurProcessIndex is
    /// used. Both paths go through GetProcessByIndex, so bad indexes give null rather than
    /// throwing.
    /// </summary>
    SkillExpTypes.SKILL_PROCESS GetValideProcess(int processIndex=-1)
    {
        SkillExpTypes.SKILL_PROCESS proc=null;

        if (processIndex >= 0)
        {
            proc=GetProcessByIndex(processIndex);
        }
        else
        {
            proc = GetCurrProcess();
        }
        return proc;
    }
    /// <summary>
    /// Raises only the base level, with no cap. Any server cap is applied later, when GetSkillLevel
    /// reads the level.
    /// </summary>
    public void LevelUp()
    {
        mBaseLevel ++;
    }
    public float GetCoolPercent()
    {
        return GetCoolPercent(mSkillID);
    }

    /// <summary>
    /// Returns 0 when there is no host user or no cooldown manager. ReadyToCast treats 0 as off
    /// cooldown.
    /// </summary>
    public static float GetCoolPercent(int idSkill)
    {
        UEHostCoolTime hostCT = UEGlobal.GetHostUser() == null ? null : UEGlobal.GetHostUser().CoolTimeMan;
        if (hostCT == null)
        {
            return 0.0f;
        }
        return hostCT.GetSkillCTPercent(idSkill);
    }

    public int GetCoolTime(ref int maxTime)
    {
        return GetCoolTime(mSkillID, ref maxTime);
    }
    /// <summary>
    /// maxTime is reset to 0 first, so callers get 0 and 0 when there is no cooldown entry.
    /// Otherwise it returns the entry's CurTime and sets maxTime to its MaxTime.
    /// </summary>
    public static int GetCoolTime(int idSkill, ref int maxTime)
    {
        maxTime = 0;
        UEHostCoolTime hostCT = UEGlobal.GetHostUser() == null ? null : UEGlobal.GetHostUser().CoolTimeMan;
        UEHostCoolTime.CoolTime cd = hostCT == null ? null : hostCT.GetSkillCT(idSkill);
        if (cd != null)
        {
            maxTime = cd.MaxTime;
            return cd.CurTime;
        }
        return 0;
    }
    /// <summary>
    /// The checks run in this order: essence loaded, host player present, required buff held when
    /// buff_premise is positive, base level at least 1, and cooldown percentage exactly 0. Only the
    /// base level is tested, so a skill with base 0 is never ready even if addon or common levels
    /// would make GetSkillLevel positive.
    /// </summary>
    public bool ReadyToCast()
    {
        if (mSkillEssence == null)
            return false;

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null)
            return false;

        if (mSkillEssence.buff_premise > 0)
        {
            if (!player.DoHaveBuff((uint)mSkillEssence.buff_premise))
                return false;
        }

        if (mBaseLevel <= 0)
            return false;

        if (GetCoolPercent() > 0.0f)
            return false;

        return true;
    }

    /// <summary>
    /// Looks up the host's own skill instance, so an ID the host does not hold, or a missing skill
    /// manager, returns false.
    /// </summary>
    public static bool ReadyToCast(int idSkill)
    {
        UEHostUserSkill hostSkillMan = UEGlobal.GetHostUserSkill();
        if (hostSkillMan != null)
        {
            UESkill s = hostSkillMan.GetSkill(idSkill);
            if (s != null)
            {
                return s.ReadyToCast();
            }
        }
        return false;
    }

    public int GetSkillID() { return mSkillID; }

    /// <summary>
    /// Item skills report only the base level. Otherwise a positive overlay level wins outright.
    /// Otherwise the result is base plus addon, plus the shared common level when bIncCommon is set
    /// and a host user exists, clamped to a positive server max. Example: base 5, addon 2 and
    /// common 3 give 10, which a server max of 8 clamps to 8; an overlay of 4 would return 4
    /// instead.
    /// </summary>
    public int GetSkillLevel(bool bIncCommon = true)
    {
        if (mItemSkill)
            return mBaseLevel;
        if (mServerOverlayLevel > 0)
            return mServerOverlayLevel;
        int nLv = mBaseLevel + mAddonLevel;
        if(bIncCommon && UEGlobal.GetHostUser()!=null)
            nLv += UEGlobal.GetHostUser().UserSkillMan.GetCommonLevel();
        if (mServerMaxLevel > 0 && nLv > mServerMaxLevel)
            nLv = mServerMaxLevel;
        return nLv;
    }

    /// <summary>
    /// Returns 0 when there is no host user; otherwise the same common level that GetSkillLevel
    /// adds.
    /// </summary>
    public int GetCommonLevel()
    {
        return UEGlobal.GetHostUser() == null ? 0 : UEGlobal.GetHostUser().UserSkillMan.GetCommonLevel();
    }

    public void SetAddonLevel(int iLevel) { mAddonLevel = iLevel; }
    public int GetAddonLevel() { return mAddonLevel; }

    /// <summary>
    /// Negative deltas are allowed, but the total is floored at 0: addon 2 plus -5 gives 0, not -3.
    /// SetAddonLevel stores its value unclamped.
    /// </summary>
    public void AddAddonLevel(int iLevel)
    {
        mAddonLevel += iLevel;
        if (mAddonLevel < 0)
            mAddonLevel = 0;
    }

    public void SetBaseLevel(int iLevel) { mBaseLevel = iLevel; }
    public int GetBaseLevel() { return mBaseLevel; }

    public void SetServerMaxLevel(int iLevel) { mServerMaxLevel = iLevel; }
    public int GetServerMaxLevel() { return mServerMaxLevel; }

    public void SetServerOverlayLevel(int iLevel) { mServerOverlayLevel = iLevel; }
    public int GetServerOverlayLevel() { return mServerOverlayLevel; }

    /// <summary>
    /// Passes the base level, not GetSkillLevel, so addon, common and server levels do not change
    /// the text.
    /// </summary>
    public void GetDesc(out string desc, out string compDesc, out string name, out string attackType, out string actionName, out string postion,out bool useDetail,out string descDetail)
    {
        GetDesc(mSkillID,mBaseLevel,out desc, out compDesc, out name, out attackType, out actionName, out postion, out useDetail, out descDetail);
    }

    public string GetSkillName()
    {
        return GetSkillName((uint)mSkillID);
    }

    /// <summary>
    /// Searches the UI skill list by tid first. Only when no entry matches does it fall back to the
    /// essence's display_name text. Returns an empty string when neither exists.
    /// </summary>
    public static string GetSkillName(uint skillID)
    {
        UIDataSkill dSkill = null;
        List<UIDataSkill> lstSrc = UIDataUtil.GetLstSkill();
        for (int i = 0; i < lstSrc.Count; ++i)
        {
            if (lstSrc[i].tid == skillID)
            {
                dSkill = lstSrc[i];
                break;
            }
        }

        if (dSkill != null)
        {
            return dSkill.name;
        }

        SkillExpTypes.SKILL_ESSENCE ess = GetEssence((int)skillID);
        if (ess != null)
        {
            return UEGlobal.GetDataMan().GetSkillTextByID(ess.display_name);
        }
        return string.Empty;
    }

    /// <summary>
    /// Clamps the level to at least 1 unless AllowLevelZero is set and the level is exactly 0, so
    /// negative levels still become 1. Every output starts empty or false and stays so when the UI
    /// list has no entry for idSkill.
    /// </summary>
    public static void GetDesc(int idSkill, int level, out string useDesc, out string compDesc, out string name, out string attackType, out string actionName, out string postion,out bool useDetail, out string descDetail, bool AllowLevelZero = false)
    {
        if (AllowLevelZero && level == 0)
            level = 0;
        else
            level = Mathf.Max(1,level);
        useDesc = string.Empty;
        compDesc = string.Empty;
        name = string.Empty;
        attackType=string.Empty;
        actionName=string.Empty;
        postion=string.Empty;
        useDetail = false;
        descDetail = string.Empty;
        UIDataSkill dSkill = null;
        List<UIDataSkill> lstSrc = UIDataUtil.GetLstSkill();
        for (int i = 0; i < lstSrc.Count; ++i)
        {
            if (lstSrc[i].tid == idSkill)
            {
                dSkill = lstSrc[i];
                break;
            }
        }

        // The name comes from GetSkillName, which resolves through the same UI list, so it matches
        // this entry's name.
        if (dSkill != null)
        {
            name = GetSkillName(dSkill.tid);
            attackType = dSkill.attackType;
            actionName = dSkill.actionName;
            postion = dSkill.postion;

            useDetail = dSkill.useDetail == 0 ? false : true;
            // Formulas use the literal tokens "level" and "addon", which are replaced as plain
            // text before ExpressionTool.Compute evaluates them. For example, "10*level+addon" at
            // level 3 with addon 5 becomes "10*3+5". With no formula, the text "0" is evaluated.
            string calcUseNum = "0";
            if (dSkill.descNum != null)
            {
                calcUseNum = dSkill.descNum.Replace("level", level.ToString());
                // The addon value comes from the perfusion table entry whose branch rune skill ID
                // equals idSkill, and is 0 when none matches.
                calcUseNum = calcUseNum.Replace("addon", GetPerfusionDataAddonValue(idSkill).ToString());
            }
            
            // The comparison formula substitutes only "level". Any "addon" token in it is left as
            // text for ExpressionTool.Compute.
            string calcCompNum = "0";
            if (dSkill.compDescNum != null)
                calcCompNum = dSkill.compDescNum.Replace("level", level.ToString());
            ExpressionTool.ExprResult result = ExpressionTool.Compute(calcUseNum);
            ExpressionTool.ExprResult compResult = ExpressionTool.Compute(calcCompNum);
            try
            {
                // resultType 1 truncates both results to int before formatting, so 12.7 shows as
                // 12. Other types format with up to two decimals: 12.5 shows as "12.5" and 3.0 as
                // "3".
                if (dSkill.resultType == 1)
                {
                    useDesc = string.Format(dSkill.useDesc, (int)result.num);
                    descDetail = string.Format(dSkill.useDescDetail, (int)result.num);
                    compDesc = string.Format(dSkill.compDesc, (int)compResult.num);
                }
                else
                {
                    useDesc = string.Format(dSkill.useDesc, result.num.ToString("0.##"));
                    descDetail = string.Format(dSkill.useDescDetail, result.num.ToString("0.##"));
                    compDesc = string.Format(dSkill.compDesc, compResult.num.ToString("0.##"));
                }
            }
            catch (System.Exception e)
            {
                BelraVex.UELogMan.LogError("Format skill desc error : " + dSkill.useDesc + " or " + dSkill.compDesc + "," + e.ToString());
            }
        }
    }

    /// <summary>
    /// Rebuilds the table from current rune data first, which resets every AddonValue to 0. It then
    /// sets each entry from skill_addons at the entry's SkillType. Types beyond the array length
    /// keep 0.
    /// </summary>
    public static void OnPerfusionAllData(UEGSS2CBloodPerfusionInfoAll cmd)
    {
        if (cmd == null)
        {
            return;
        }

        InitSkillPerfusionData();
        foreach (PerfusionSKillData info in perfusionData)
        {
            if (info != null && cmd.skill_addons.Length > info.SkillType)
            {
                info.AddonValue = cmd.skill_addons[info.SkillType];
            }
        }
    }

    /// <summary>
    /// A partial update: only entries whose SkillType equals choose_skill_type get the new addon,
    /// and the Tid values are kept.
    /// </summary>
    public static void OnPerfusionData(UEGSS2CBloodPerfusionInfo cmd)
    {
        if (cmd == null)
        {
            return;
        }

        if (perfusionData == null)
        {
            return;
        }

        foreach (PerfusionSKillData info in perfusionData)
        {
            if (info != null && cmd.choose_skill_type == info.SkillType)
            {
                info.AddonValue = cmd.choose_skill_addon;
            }
        }
    }

    /// <summary>
    /// Returns the first entry whose branch 1 (Tid1) or branch 2 (Tid2) default skill ID equals id,
    /// or 0 when none matches. Slots whose rune was missing hold Tid 0.
    /// </summary>
    static int GetPerfusionDataAddonValue(int id)
    {
        if (perfusionData == null)
        {
            return 0;
        }

        foreach (PerfusionSKillData info in perfusionData)
        {
            if (info != null)
            {
                int iTid1 = info.Tid1;
                int iTid2 = info.Tid2;
                if (id == iTid1 || id == iTid2)
                {
                    return info.AddonValue;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Creates five fresh entries with SkillType equal to their index. It then fills Tid1 from the
    /// branch 1 rune and Tid2 from the branch 2 rune at the same position, using each rune's
    /// default skill ID. A missing rune leaves 0. AddonValue always restarts at 0.
    /// </summary>
    static void InitSkillPerfusionData()
    {
        mPerfusionData = new PerfusionSKillData[5];
        for (int i = 0; i < mPerfusionData.Length; i++)
        {
            mPerfusionData[i] = new PerfusionSKillData();
            mPerfusionData[i].Tid1 = 0;
            mPerfusionData[i].Tid2 = 0;
            mPerfusionData[i].SkillType = i;
            mPerfusionData[i].AddonValue = 0;
        }

        int branch = 1;
        UESkillRune[] norSkillRune = GetPerfusionSkillData(branch);
        branch = 2;
        UESkillRune[] spSkillRune = GetPerfusionSkillData(branch);

        for (int i = 0; i < mPerfusionData.Length; i++)
        {
            if (norSkillRune != null && norSkillRune.Length > i && norSkillRune[i]!=null)
            {
                mPerfusionData[i].Tid1 = norSkillRune[i].GetDefaultSkillID();
            }
            else
            {
                mPerfusionData[i].Tid1 = 0;
            }

            if (spSkillRune != null && spSkillRune.Length > i&&spSkillRune[i]!=null)
            {
                mPerfusionData[i].Tid2 = spSkillRune[i].GetDefaultSkillID();
            }
            else
            {
                mPerfusionData[i].Tid2 = 0;
            }
        }
    }

    /// <summary>
    /// Reads five rune slots per branch. Index 0 reads slot 0, and later indexes read 3 + (index -
    /// 1) * 4, giving slots 0, 3, 7, 11 and 15. A missing rune, or no rune manager, is logged and
    /// left null in the result; the caller turns that into Tid 0.
    /// </summary>
    static UESkillRune[] GetPerfusionSkillData(int branch)
    {
        UESkillRune[] skillRunes = new UESkillRune[5];
        for (int index = 0; index < 5; index++)
        {
            int temp = index;
            if (index >= 1)
            {
                temp = 3 + (index - 1) * 4;
            }

            UESkillRune skillRune = UEGlobal.GetSkillRuneMan()==null?null: UEGlobal.GetSkillRuneMan().GetSkillRune(branch,temp);
            if (skillRune == null)
            {
                BelraVex.UELogMan.LogError("skillRune == null, _branch == " + branch);
            }

            skillRunes[index] = skillRune;
        }

        return skillRunes;
    }
    public bool IsItemSkill() { return mItemSkill; }
    
    public void SetItemSkillFlag(bool bItemSkill) { mItemSkill = bItemSkill; }

    /// <summary>
    /// This getter and the similar casts below read mSkillEssence directly, so they need a skill
    /// that InitSkill has filled.
    /// </summary>
    public GNETSKILL.SKILL_TYPE GetSkillType()
    {
        return (GNETSKILL.SKILL_TYPE)mSkillEssence.type;
    }

    public GNETSKILL.SKILL_USEMODE GetUseMode()
    {
        return (GNETSKILL.SKILL_USEMODE)mSkillEssence.use_type;
    }

    public GNETSKILL.SKILL_SELECT_TYPE GetSelectType()
    {
        return (GNETSKILL.SKILL_SELECT_TYPE)mSkillEssence.select_target_type;
    }

    /// <summary>
    /// The IsSubObjCtrlSkill, IsDirSkill and IsSelfPetSkill wrappers use null-tolerant static
    /// overloads, so they answer false when the essence is missing.
    /// </summary>
    public bool IsSubObjCtrlSkill()
    {
        return IsSubObjCtrlSkill(mSkillEssence);
    }

    public bool IsDirSkill()
    {
        return IsDirSkill(mSkillEssence);
    }

    public bool IsSelfPetSkill()
    {
        return IsSelfPetSkill(mSkillEssence);
    }

    public bool InPassiveClass()
    {
        return InPassiveClass((GNETSKILL.SKILL_TYPE)mSkillEssence.type);
    }

    public bool InPositiveClass()
    {
        return InPositiveClass((GNETSKILL.SKILL_TYPE)mSkillEssence.type);
    }

    public bool InDamageClass()
    {
        return InDamageClass((GNETSKILL.SKILL_TYPE)mSkillEssence.type);
    }

    public bool InBlessClass()
    {
        return InBlessClass((GNETSKILL.SKILL_TYPE)mSkillEssence.type);
    }

    /// <summary>
    /// Needs a loaded essence. The static overload below instead returns an empty string for an
    /// unknown ID.
    /// </summary>
    public string GetIconName()
    {
        return UIUtility.GetIconName(mSkillEssence.icon_path);
    }

    public static string GetIconName(uint skillId)
    {
        SkillExpTypes.SKILL_ESSENCE ess = UEGlobal.GetSkillMan().GetEssence(skillId);
        if (ess != null)
        {
            return UIUtility.GetIconName(ess.icon_path);
        }
        return string.Empty;
    }

    public bool IsAutoAttack()
    {
        return IsAutoAttack(mSkillEssence);
    }

    /// <summary>
    /// Only time_type values 0 and 1 are told apart here; any other value makes both IsImmovable
    /// and IsInstant false.
    /// </summary>
    public bool IsImmovable()
    {
        return mSkillEssence.time_type == 0;
    }

    public bool IsInstant()
    {
        return mSkillEssence.time_type == 1;
    }

    /// <summary>
    /// A zero cooldown_id makes the skill use its own essence ID as the cooldown key. Skills with
    /// the same nonzero cooldown_id return the same key.
    /// </summary>
    public int GetCooldownID()
    {
        return mSkillEssence.cooldown_id == 0 ? (int)mSkillEssence.id : (int)mSkillEssence.cooldown_id;
    }

    /// <summary>
    /// The index is the target skill level, 0 to 63. Level 1 holds the unlock requirement (see
    /// GetSkillSeq), and out-of-range levels throw IndexOutOfRangeException.
    /// </summary>
    public int GetLearnCharLevelReq(int iSkilllLvl)
    {
        return mSkillSeq.learn_pre_level_sq[iSkilllLvl];
    }

    public int GetLearnItemReq(int iSkilllLvl)
    {
        return mSkillSeq.learn_pre_item_sq[iSkilllLvl];
    }

    public int GetLearnCostForce(int iSkilllLvl)
    {
        return mSkillSeq.learn_exp_force_sq[iSkilllLvl];
    }

    public int GetLearnCostMoney(int iSkilllLvl)
    {
        return mSkillSeq.learn_exp_money_sq[iSkilllLvl];
    }

    /// <summary>
    /// The distance is stored as an expression index. The expression manager resolves it to a
    /// double, which is narrowed to float.
    /// </summary>
    public float GetCastMaxDist()
    {
        double num = GetExprNumValueByIndex(mSkillEssence.exp_pray_max_distance);
        return (float)num;
    }

    public float GetCastTraceDist()
    {
        double num = GetExprNumValueByIndex(mSkillEssence.exp_pray_pursue_distance);
        return (float)num;
    }

    public bool CanCastInFight()
    {        
        return true;
    }

    /// <summary>
    /// CanCastInStun and CanCastInSilence both depend only on ignore_big_control. A missing essence
    /// answers false.
    /// </summary>
    public bool CanCastInStun()
    {
        if (mSkillEssence != null && mSkillEssence.ignore_big_control) 
        {
            return true;
        }
        
        return false;
    }

    public bool CanCastInSilence()
    {
        if (mSkillEssence != null && mSkillEssence.ignore_big_control) 
        {
            return true;
        }
        
        return false;
    }
    /// <summary>
    /// An out-of-range index gives RANGE_INVALID, and so does an empty slot, through the static
    /// overload.
    /// </summary>
    public GNETSKILL.SKILL_RANGE_TYPE GetPerformRangeType(int performIndex)
    {
        if (mSkillProcess == null || performIndex < 0 || performIndex >= mSkillProcess.Length)
            return GNETSKILL.SKILL_RANGE_TYPE.RANGE_INVALID;
        return GetPerformRangeType(mSkillProcess[performIndex]);
    }

    /// <summary>
    /// Only perform 0 is checked. IsSkillChangeSelfPos instead scans every cached slot.
    /// </summary>
    public static bool CanSkillMove(int idSkill)
    {
        return GetPerformMoveType(idSkill, 0) != GNETSKILL.SKILLMOVE_TYPE.MOVE_NONE;
    }

    public static GNETSKILL.SKILLMOVE_TYPE GetPerformMoveType(int idSkill, int performIndex)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcess(idSkill, performIndex);
        return GetPerformMoveType(proc);
    }

    /// <summary>
    /// A null process maps to MOVE_NONE, so unknown skills or slots count as not moving.
    /// </summary>
    public static GNETSKILL.SKILLMOVE_TYPE GetPerformMoveType(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return GNETSKILL.SKILLMOVE_TYPE.MOVE_NONE;

        return (GNETSKILL.SKILLMOVE_TYPE)process.move_type;
    }

    /// <summary>
    /// True only for the two target-driven move types, MOVE_TO_TARGET_POS and MOVE_TO_TARGET_DIR.
    /// </summary>
    public static bool IsMoveTypeToMoveDir(GNETSKILL.SKILLMOVE_TYPE moveType)
    {
        return moveType == GNETSKILL.SKILLMOVE_TYPE.MOVE_TO_TARGET_POS
            || moveType == GNETSKILL.SKILLMOVE_TYPE.MOVE_TO_TARGET_DIR;
    }

    public static SkillMoveStyle GetPerformMoveStyle(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return SkillMoveStyle.NONE;

        return (SkillMoveStyle)process.move_style;
    }

    /// <summary>
    /// move_param is returned as is; a null process gives 0.
    /// </summary>
    public static float GetDirMoveAngle(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return 0.0f;

        return process.move_param;
    }

    /// <summary>
    /// Always answers COMBOREL_NOTCARE and leaves nComboMask unchanged.
    /// </summary>
    public GNETSKILL.COMBO_RELATION GetComboRelation(ref int nComboMask)
    {
        return GNETSKILL.COMBO_RELATION.COMBOREL_NOTCARE;
    }
    public SkillExpTypes.SKILL_ESSENCE GetEssence()
    {
        return mSkillEssence;
    }

    /// <summary>
    /// Returns null for a bad index or an empty slot, and never throws; most instance getters use
    /// this.
    /// </summary>
    public SkillExpTypes.SKILL_PROCESS GetProcessByIndex(int index)
    {
        if (mSkillProcess == null || index < 0 || index >= mSkillProcess.Length)
            return null;

        return mSkillProcess[index];
    }

    public SkillExpTypes.SKILL_PROCESS GetCurrProcess()
    {
        return GetProcessByIndex(mCurProcessIndex);
    }

    /// <summary>
    /// Returns the perform's duration expression, plus the max charge time only when incChargeTime
    /// is set and index is 0. Example: duration 800 and charge 1200 give 2000 at index 0 with the
    /// flag; index 1 ignores the flag. The slot must hold a process.
    /// </summary>
    public int GetPerformTime(int index, bool incChargeTime = false)
    {
        if (index < 0 || index >= mSkillProcess.Length)
            return 0;

        int incTime = 0;
        if (incChargeTime && index == 0)
        {
            incTime = GetMaxChargeTime(index);
        }

        uint expPresent = GetProcessByIndex(index).exp_duration;
        int timeTotal = (int)GetExprNumValueByIndex(expPresent);

        return timeTotal + incTime;
    }

    /// <summary>
    /// Sums perform durations in slot order, stopping at the first zero process ID, the same cutoff
    /// InitSkill uses. Charge time is not included: slots of 800 and 500 followed by ID 0 give
    /// 1300.
    /// </summary>
    public int GetTotalPerformTime()
    {
        int allTime = 0;
        for (int index = 0; index < mSkillProcess.Length; ++index)
        {
            if (mSkillEssence.process_id[index] == 0)
                break;

            allTime += GetPerformTime(index);
        }
        return allTime;
    }

    /// <summary>
    /// The slot must hold a process; the expression value is truncated to int.
    /// </summary>
    public int GetMaxChargeTime(int index)
    {
        uint expPresent = GetProcessByIndex(index).exp_max_charge_time;
        return (int)GetExprNumValueByIndex(expPresent);
    }

    /// <summary>
    /// Returns null when the skill manager has no essence for id; otherwise the skill has levels 0
    /// and no current perform.
    /// </summary>
    public static UESkill CreateSkill(int id)
    {
        UESkill skill = new UESkill();
        if (!InitSkill(skill, id))
            skill = null;
        return skill;
    }

    public static bool IsAutoAttack(int idSkill)
    {
        SkillExpTypes.SKILL_ESSENCE ess = GetEssence(idSkill);
        if (ess == null)
            return false;

        return IsAutoAttack(ess);
    }

    /// <summary>
    /// Channel status comes from the essence's time_display_type, not from a perform class.
    /// </summary>
    public static bool IsChannelSkill(int idSkill)
    {
        SkillExpTypes.SKILL_ESSENCE ess = GetEssence(idSkill);
        if (ess == null)
            return false;

        return IsChannelSkill(ess.time_display_type);
    }

    public static string GetBuffIcon(int idBuff)
    {
        return null;
    }

    /// <summary>
    /// Returns the raw expression text. Callers below parse it themselves and treat null as "not
    /// set".
    /// </summary>
    public static string GetExprByIndex(uint index)
    {
        string val = UEGlobal.GetSkillExpMan().GetExpression(index);
        return val;
    }

    /// <summary>
    /// Returns the expression's numeric value from the expression manager, without the text parsing
    /// that GetExprByIndex callers do.
    /// </summary>
    public static double GetExprNumValueByIndex(uint index)
    {
        return UEGlobal.GetSkillExpMan().GetNumByID(index);
    }

    public static string GetExprStringValueByIndex(uint index)
    {
        return UEGlobal.GetSkillExpMan().GetStringByID(index);
    }

    /// <summary>
    /// performIndex must be 0 to 15 to match the 16 process slots. An out-of-range index or unknown
    /// skill gives 0, the "no perform" value.
    /// </summary>
    public static uint GetProcessID(int idSkill, int performIndex)
    {
        if (performIndex < 0 || performIndex >= 16)
            return 0;
        SkillExpTypes.SKILL_ESSENCE ess = GetEssence(idSkill);
        if (ess == null)
            return 0;

        return (ess.process_id[performIndex]);
    }

    /// <summary>
    /// Only fly-type target effects have a speed. The text is parsed with the invariant culture, so
    /// "1.5" reads the same in every locale, and non-numeric text throws FormatException.
    /// </summary>
    public static float GetPerformFlySpeed(SkillExpTypes.SKILL_PROCESS proc)
    {
        if (proc == null || proc.target_affect_dt != (int)GNETSKILL.DATA_TYPE.DATA_FLY)
            return 0.0f;

        string val = GetExprByIndex(proc.exp_target_affect_fs);
        if (val == null)
            return 0.0f;

        float num = float.Parse(val, CultureInfo.InvariantCulture);
        return num;
    }

    /// <summary>
    /// The static IsAutoAttack overloads reduce to one check: the use mode must equal
    /// SKILL_USEMODE_AUTOATTACK.
    /// </summary>
    public static bool IsAutoAttack(SkillExpTypes.SKILL_ESSENCE ess)
    {
        if (ess == null)
            return false;

        return IsAutoAttack((GNETSKILL.SKILL_USEMODE)ess.use_type);
    }

    public static bool IsAutoAttack(GNETSKILL.SKILL_USEMODE useWay)
    {
        return useWay == GNETSKILL.SKILL_USEMODE.SKILL_USEMODE_AUTOATTACK ? true : false;
    }

    public static bool IsChannelSkill(GNETSKILL.SKILL_BARSHOW_TYPE time_display_type)
    {
        return time_display_type == GNETSKILL.SKILL_BARSHOW_TYPE.BAR_SHOW_CHANNEL ? true : false;
    }

    /// <summary>
    /// Unlike the instance IsInstant, this reads the passed essence with no null check.
    /// </summary>
    public static bool IsInstant(SkillExpTypes.SKILL_ESSENCE ess)
    {
        return ess.time_type == 1;
    }

    public bool IsSelectTargetSkill()
    {
        return IsSelectTargetSkill((GNETSKILL.SKILL_SELECT_TYPE)mSkillEssence.select_target_type);
    }

    /// <summary>
    /// Both SELECT_TARGET and SELECT_TARGET_BEGIN count as target-selecting.
    /// </summary>
    public static bool IsSelectTargetSkill(GNETSKILL.SKILL_SELECT_TYPE attack_type)
    {
        return attack_type == GNETSKILL.SKILL_SELECT_TYPE.SELECT_TARGET ||
            attack_type == GNETSKILL.SKILL_SELECT_TYPE.SELECT_TARGET_BEGIN;
    }

    public static bool IsSubObjCtrlSkill(SkillExpTypes.SKILL_ESSENCE ess)
    {
        if (ess == null)
            return false;

        return IsSubObjCtrlSkill((GNETSKILL.SKILL_SELECT_TYPE)ess.select_target_type);
    }
    public static bool IsSubObjCtrlSkill(GNETSKILL.SKILL_SELECT_TYPE type)
    {
        return type == GNETSKILL.SKILL_SELECT_TYPE.SELECT_SUBOBJECT;
    }

    public GNETSKILL.SKILL_SELECT_TYPE GetAttackType()
    {
        return (GNETSKILL.SKILL_SELECT_TYPE)mSkillEssence.select_target_type;
    }

    public static bool IsDirSkill(SkillExpTypes.SKILL_ESSENCE ess)
    {
        if (ess == null)
            return false;

        return IsDirSkill((GNETSKILL.SKILL_SELECT_TYPE)ess.select_target_type);
    }

    public static bool IsDirSkill(GNETSKILL.SKILL_SELECT_TYPE select_target_type)
    {
        return select_target_type == GNETSKILL.SKILL_SELECT_TYPE.SELECT_STICK;
    }

    public static bool IsSelfPetSkill(SkillExpTypes.SKILL_ESSENCE ess)
    {
        if (ess == null)
            return false;

        return IsSelfPetSkill((GNETSKILL.SKILL_SELECT_TYPE)ess.select_target_type);
    }

    /// <summary>
    /// Answers false for every select type, so every IsSelfPetSkill overload returns false.
    /// </summary>
    public static bool IsSelfPetSkill(GNETSKILL.SKILL_SELECT_TYPE select_target_type)
    {
        return false;
    }

    /// <summary>
    /// dir is written only when this returns true. The text is parsed with int.Parse under the
    /// current culture, and non-numeric text throws.
    /// </summary>
    public static bool GetPerformForceInfo(SkillExpTypes.SKILL_PROCESS proc, ref GNETSKILL.PERFORM_FORCE_DIR dir)
    {
        if (proc == null)
            return false;

        string val = GetExprByIndex(proc.exp_self_account_data[(int)GNETSKILL.PERFORM_DATA_INDEX.PERFORM_FORCEINDEX_DIR]);
        if (val == null)
            return false;

        dir = (GNETSKILL.PERFORM_FORCE_DIR)int.Parse(val);

        return true;
    }

    public static bool GetPerformForceInfo(int idSkill, byte idxPerform, ref GNETSKILL.PERFORM_FORCE_DIR dir)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcess(idSkill, idxPerform);
        if (proc == null)
            return false;
        return GetPerformForceInfo(proc, ref dir);
    }

    /// <summary>
    /// ID 0 means no skill and returns null without calling the skill manager.
    /// </summary>
    public static SkillExpTypes.SKILL_ESSENCE GetEssence(int idSkill)
    {
        if (idSkill == 0)
            return null;

        SkillExpTypes.SKILL_ESSENCE ess = UEGlobal.GetSkillMan().GetEssence((uint)idSkill);

        return ess;
    }

    public static SkillExpTypes.SKILL_PROCESS GetProcess(int idSkill, int performIndex)
    {
        SkillExpTypes.SKILL_ESSENCE ess = GetEssence(idSkill);
        if (ess == null)
            return null;

        return GetProcess(ess, performIndex);
    }

    public static SkillExpTypes.SKILL_PROCESS GetProcessByID(int idPerform)
    {
        if (idPerform == 0)
            return null;

        SkillExpTypes.SKILL_PROCESS proc = UEGlobal.GetSkillMan().GetProcess((uint)idPerform);
        return proc;
    }

    public static int GetProcessID(SkillExpTypes.SKILL_ESSENCE ess, int performIndex)
    {
        if (ess == null || performIndex < 0 || performIndex >= 16)
            return 0;

        return (int)ess.process_id[performIndex];
    }

    /// <summary>
    /// Two steps: the essence's process ID at the slot, then the process by that ID. A bad slot or
    /// ID 0 gives null.
    /// </summary>
    public static SkillExpTypes.SKILL_PROCESS GetProcess(SkillExpTypes.SKILL_ESSENCE ess, int performIndex)
    {
        int idPerform = GetProcessID(ess, performIndex);
        if (idPerform == 0)
            return null;

        return GetProcessByID(idPerform);
    }

    public static bool InPassiveClass(GNETSKILL.SKILL_TYPE skillType)
    {
        return skillType == GNETSKILL.SKILL_TYPE.TYPE_PASSIVE;
    }

    /// <summary>
    /// NORMAL and CURSE count as both positive and damage, BLESS is positive but not damage, and
    /// PASSIVE is only in InPassiveClass.
    /// </summary>
    public static bool InPositiveClass(GNETSKILL.SKILL_TYPE skillType)
    {
        return skillType == GNETSKILL.SKILL_TYPE.TYPE_NORMAL ||
                    skillType == GNETSKILL.SKILL_TYPE.TYPE_BLESS ||
                    skillType == GNETSKILL.SKILL_TYPE.TYPE_CURSE;
    }

    public static bool InDamageClass(GNETSKILL.SKILL_TYPE skillType)
    {
        return skillType == GNETSKILL.SKILL_TYPE.TYPE_NORMAL ||
                skillType == GNETSKILL.SKILL_TYPE.TYPE_CURSE;
    }

    public static bool InBlessClass(GNETSKILL.SKILL_TYPE skillType)
    {
        return skillType == GNETSKILL.SKILL_TYPE.TYPE_BLESS;
    }

    public GNETSKILL.SKILL_DISPLAY_EFFECT GetDislayEffect()
    {
        return GNETSKILL.SKILL_DISPLAY_EFFECT.SKILL_DISPLAY_EFFECT_NONE;
    }

    public float GetCastMPReq()
    {
        return -1.0f;
    }

    /// <summary>
    /// A bad index or empty slot gives PERFORM_TYPE_INVALID; the cast is otherwise taken straight
    /// from process.type.
    /// </summary>
    public GNETSKILL.PERFORM_CLASS GetPerformClass(int performIndex)
    {
        if (mSkillProcess == null || performIndex < 0 || performIndex >= mSkillProcess.Length)
            return GNETSKILL.PERFORM_CLASS.PERFORM_TYPE_INVALID;
        return GetPerformClass(mSkillProcess[performIndex]);
    }

    public static GNETSKILL.PERFORM_CLASS GetPerformClass(int idSkill, int performIndex)
    {
        return GetPerformClass(GetProcess(idSkill, performIndex));
    }

    public static GNETSKILL.PERFORM_CLASS GetPerformClass(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return GNETSKILL.PERFORM_CLASS.PERFORM_TYPE_INVALID;

        return (GNETSKILL.PERFORM_CLASS)process.type;
    }

    /// <summary>
    /// Reads the same judge mask expression slot as GetPerformAimMask, but returns a plain int and
    /// 0 when unset.
    /// </summary>
    public static int GetPerformJudgeMask(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return 0;

        string val = GetExprByIndex(process.exp_self_account_data[(int)GNETSKILL.PERFORM_DATA_INDEX.PERFORM_JUDGEMASK_DATA]);
        if (val == null)
            return 0;

        return int.Parse(val);
    }

    public GNETSKILL.PERFORM_DAMAGE_TYPE GetPerformDamageType(int performIndex)
    {
        if (mSkillProcess == null || performIndex < 0 || performIndex >= mSkillProcess.Length)
            return GNETSKILL.PERFORM_DAMAGE_TYPE.DAMAGE_NONE;

        return GetPerformDamageType(mSkillProcess[performIndex]);
    }

    public static GNETSKILL.PERFORM_DAMAGE_TYPE GetPerformDamageType(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return GNETSKILL.PERFORM_DAMAGE_TYPE.DAMAGE_NONE;

        return (GNETSKILL.PERFORM_DAMAGE_TYPE)process.damage_type;
    }

    public bool CaperformCancel(int performIndex)
    {
        if (mSkillProcess == null || performIndex < 0 || performIndex >= mSkillProcess.Length)
            return false;
        return CaperformCancel(mSkillProcess[performIndex]);
    }

    public static bool CaperformCancel(int idSkill, int performIndex)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcess(idSkill, performIndex);
        if (proc == null)
            return false;

        return CaperformCancel(proc);
    }

    /// <summary>
    /// Defaults to cancellable (true) when the process or its expression is missing; only an
    /// explicit 0 makes a perform uncancellable. The instance and ID overloads instead return false
    /// for a bad index or an unknown skill.
    /// </summary>
    public static bool CaperformCancel(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return true;

        string val = GetExprByIndex(process.exp_self_account_data[(int)GNETSKILL.PERFORM_DATA_INDEX.PERFORM_CANCEL_DATA]);
        if (val == null)
            return true;

        return int.Parse(val) == 0 ? false : true;
    }

    /// <summary>
    /// Looks only at slots 0 and 1, and stops at the first empty slot, so slot 1 is tested only if
    /// slot 0 exists. chargePerform is written only when this returns true.
    /// </summary>
    public bool IsChargeSkill(ref byte chargePerform)
    {
        for (byte i = 0; i < 2; ++i)
        {
            SkillExpTypes.SKILL_PROCESS process = mSkillProcess[i];
            if (process == null)
                return false;

            if (IsChargePerform((GNETSKILL.PERFORM_CLASS)process.type))
            {
                chargePerform = i;
                return true;
            }
        }

        return false;
    }

    public static bool IsChargeSkill(int idSkill, ref byte chargePerform)
    {
        return IsChargeSkill(GetEssence(idSkill), ref chargePerform);
    }

    /// <summary>
    /// The same two-slot scan as the instance version, but it fetches processes from the essence
    /// through the skill manager instead of the cache.
    /// </summary>
    public static bool IsChargeSkill(SkillExpTypes.SKILL_ESSENCE ess, ref byte chargePerform)
    {
        if (ess == null)
            return false;

        for (byte i = 0; i < 2; ++i)
        {
            SkillExpTypes.SKILL_PROCESS process = GetProcess(ess, i);
            if (process == null)
                return false;

            if (IsChargePerform((GNETSKILL.PERFORM_CLASS)process.type))
            {
                chargePerform = i;
                return true;
            }
        }

        return false;
    }

    public static bool IsChargePerform(GNETSKILL.PERFORM_CLASS performType)
    {
        return performType == GNETSKILL.PERFORM_CLASS.PERFORM_TYPE_CHARGE;
    }

    /// <summary>
    /// Resolves the process by skill ID and slot; an unknown skill or empty slot gives false.
    /// </summary>
    public static bool IsCyclePerform(int idSkill, byte perform)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcess(idSkill, perform);
        if (proc == null)
            return false;

        return IsCyclePerform((GNETSKILL.PERFORM_CLASS)proc.type);
    }

    public static bool IsCyclePerform(GNETSKILL.PERFORM_CLASS performType)
    {
        return performType == GNETSKILL.PERFORM_CLASS.PERFORM_TYPE_CYCLE;
    }

    /// <summary>
    /// Fills the bar type and timing only when a bar applies and the caller passed an info object.
    /// </summary>
    public bool IsShowEnchantBar(int performIndex, ref ENCHANTBAR_INFO info)
    {
        if (mSkillProcess == null || performIndex < 0 || performIndex >= mSkillProcess.Length || mSkillProcess[performIndex] == null)
            return false;

        GNETSKILL.PERFORM_CLASS performType = (GNETSKILL.PERFORM_CLASS)mSkillProcess[performIndex].type;
        // The caller's current type is passed in because the static overload writes it only when a
        // bar applies. On false, the info object is left untouched.
        ENCHANTBAR_TYPE type = info == null ? ENCHANTBAR_TYPE.NONE : info.type;
        bool res = IsShowEnchantBar(performType, ref type);
        if (res && info != null)
        {
            info.type = type;
            // GetPerformTime is called without the charge flag, so performTime excludes charge
            // time. Charge time goes into extraTime instead, for CHARGE bars only.
            info.performTime = (ulong)GetPerformTime(performIndex);
            info.extraTime = (ulong)(info.type == ENCHANTBAR_TYPE.CHARGE ? GetMaxChargeTime(performIndex) : 0);
        }

        return res;
    }

    public static bool IsShowEnchantBar(int idSkill, int performIndex)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcess(idSkill, performIndex);
        if (proc == null)
            return false;

        ENCHANTBAR_TYPE type = ENCHANTBAR_TYPE.NONE;
        return IsShowEnchantBar(proc, ref type);
    }

    public static bool IsShowEnchantBar(SkillExpTypes.SKILL_PROCESS process, ref ENCHANTBAR_TYPE type)
    {
        if (process == null)
            return false;

        return IsShowEnchantBar((GNETSKILL.PERFORM_CLASS)process.type,ref type);
    }

    /// <summary>
    /// Only PRAY and CHARGE perform classes show a bar. Every other class, including cycle
    /// performs, returns false and leaves type as passed in.
    /// </summary>
    public static bool IsShowEnchantBar(GNETSKILL.PERFORM_CLASS performType, ref ENCHANTBAR_TYPE type)
    {
        switch (performType)
        {
            case GNETSKILL.PERFORM_CLASS.PERFORM_TYPE_PRAY:
                type = ENCHANTBAR_TYPE.PRAY;
                return true;
            case GNETSKILL.PERFORM_CLASS.PERFORM_TYPE_CHARGE:
                type = ENCHANTBAR_TYPE.CHARGE;
                return true;
        }
        return false;
    }

    /// <summary>
    /// ID 0 or an unknown process gives 0 splits.
    /// </summary>
    public static int GetPerformSplits(int idPerform)
    {
        if (idPerform == 0)
            return 0;
        SkillExpTypes.SKILL_PROCESS perform = GetProcessByID(idPerform);

        if (perform == null)
            return 0;

        return GetPerformSplits(perform);
    }

    /// <summary>
    /// The split count is stored as expression text and parsed with int.Parse; a missing expression
    /// gives 0.
    /// </summary>
    public static int GetPerformSplits(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return 0;

        string val = GetExprByIndex(process.exp_self_account_data[(int)GNETSKILL.PERFORM_DATA_INDEX.PERFORM_SPLITNUM_DATA]);
        if (val == null)
            return 0;

        return int.Parse(val);
    }

    public static GNETSKILL.SKILL_RANGE_TYPE GetPerformRangeType(SkillExpTypes.SKILL_PROCESS proc)
    {
        return proc == null ? GNETSKILL.SKILL_RANGE_TYPE.RANGE_INVALID : (GNETSKILL.SKILL_RANGE_TYPE)proc.range_type;
    }

    /// <summary>
    /// True for the three point-like ranges: target point, self point and owner.
    /// </summary>
    public static bool IsPerformRangeSingleObj(GNETSKILL.SKILL_RANGE_TYPE range)
    {
        return range == GNETSKILL.SKILL_RANGE_TYPE.RANGE_TARGET_POINT ||
            range == GNETSKILL.SKILL_RANGE_TYPE.RANGE_SELF_POINT ||
            range == GNETSKILL.SKILL_RANGE_TYPE.RANGE_OWNER;
    }

    /// <summary>
    /// Each set bit of curMask 1, 2, 4 or 8 allows a next mask with any of bits 18, 20, 24 or 16 in
    /// turn. For example, cur 1 with next 2 gives 2 &amp; 18 = 2, so true; cur 8 with next 2 gives
    /// 2 &amp; 16 = 0, so false unless another rule matches.
    /// </summary>
    public static bool CanAddComboNumber(int curMask, int nextMask)
    {
        bool canAdd = false;
        if ((curMask & 1) != 0
            && (nextMask & 18) != 0)
            canAdd = true;

        if ((curMask & 2) != 0
            && (nextMask & 20) != 0)
            canAdd = true;

        if ((curMask & 4) != 0
            && (nextMask & 24) != 0)
            canAdd = true;

        if ((curMask & 8) != 0
            && (nextMask & 16) != 0)
            canAdd = true;

        return canAdd;
    }

    public GNETSKILL.AIM_MASK GetPerformAimMask(int perform)
    {
        if (mSkillProcess == null || perform < 0 || perform >= mSkillProcess.Length)
            return GNETSKILL.AIM_MASK.AIMMASK_COMMON;
        return GetPerformAimMask(mSkillProcess[perform]);
    }

    public static GNETSKILL.AIM_MASK GetPerformAimMask(int idSkill, int perform)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcess(idSkill, perform);
        if (proc == null)
            return GNETSKILL.AIM_MASK.AIMMASK_COMMON;

        return GetPerformAimMask(proc);
    }

    /// <summary>
    /// Reads the same judge mask expression as GetPerformJudgeMask but casts it to AIM_MASK,
    /// falling back to AIMMASK_COMMON when the process or expression is missing.
    /// </summary>
    public static GNETSKILL.AIM_MASK GetPerformAimMask(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return GNETSKILL.AIM_MASK.AIMMASK_COMMON;

        string val = GetExprByIndex(process.exp_self_account_data[(int)GNETSKILL.PERFORM_DATA_INDEX.PERFORM_JUDGEMASK_DATA]);
        if (val == null)
            return GNETSKILL.AIM_MASK.AIMMASK_COMMON;

        return (GNETSKILL.AIM_MASK)int.Parse(val);
    }

    /// <summary>
    /// seq is cleared first, so a missing expression gives an empty list, and text "3,5,8" gives
    /// [3, 5, 8]. Each piece goes through int.Parse, so an empty piece from "3,,8" or a trailing
    /// comma throws.
    /// </summary>
    public void CalcSeqValue(List<int> seq, int idSeq)
    {
        seq.Clear();
        string val = GetExprByIndex((uint)idSeq);
        if (val != null)
        {
            string tmpSeq = val;
            string[] digits = tmpSeq.Split(new char[] { ',' });
            for (int i = 0; i < digits.Length; ++i)
            {
                seq.Add(int.Parse(digits[i]));
            }
        }
    }

    /// <summary>
    /// Reloads the essence, processes, learn tables and ID for the stored ID. Base, addon, server
    /// levels, the item flag and the current perform index are kept, and false is returned when the
    /// essence is no longer found.
    /// </summary>
    public bool RefreshEssence()
    {
        int _skillID = mSkillID;

        return InitSkill(this, _skillID);
    }

    /// <summary>
    /// ID 0 is never recorded, so lookups for 0 always fall through to the forced path or 0.
    /// </summary>
    public static void RecordPerformTime(int idPerform, int perfTime)
    {
        if (idPerform != 0)
            mPerformTimeMap[idPerform] = perfTime;
    }

    /// <summary>
    /// A recorded time takes priority. With forceGet set, a missing entry falls back to parsing the
    /// duration expression, and that result is not stored in the map; without it the answer is 0.
    /// </summary>
    public static int GetPerformTimeFromMap(int idPerform, bool forceGet = true)
    {
        int time;
        if (mPerformTimeMap.TryGetValue(idPerform, out time))
            return time;

        return forceGet ? ForceGetPerformTime(GetProcessByID(idPerform)) : 0;
    }

    /// <summary>
    /// Parses the duration text with int.Parse, unlike GetPerformTime, which uses the expression's
    /// numeric value; non-integer text throws here.
    /// </summary>
    protected static int ForceGetPerformTime(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return 0;

        string val = GetExprByIndex(process.exp_duration);
        if (val == null)
            return 0;

        return int.Parse(val);
    }

    /// <summary>
    /// Loads processes in slot order up to the first zero process ID. A process ID the manager
    /// cannot resolve leaves that slot as it was and does not stop the loop. The essence, learn
    /// tables and ID are set only after the essence check passes.
    /// </summary>
    protected static bool InitSkill(UESkill skill, int id)
    {
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        SkillExpTypes.SKILL_ESSENCE ess = skillMan.GetEssence((uint)id);
        if (ess == null)
            return false;

        for (int index = 0; index < skill.mSkillProcess.Length; ++index)
        {
            if (ess.process_id[index] == 0)
                break;
            SkillExpTypes.SKILL_PROCESS process = skillMan.GetProcess(ess.process_id[index]);
            if (process != null)
                skill.mSkillProcess[index] = process;
        }

        skill.mSkillEssence = ess;
        skill.mSkillSeq = GetSkillSeq(skillMan.GetLearn(ess.learn_id));
        skill.mSkillID = id;
        return true;
    }

    // Level 1 is the unlock; each later level costs what its learn table gives for the level below.
    protected static SkillSeq GetSkillSeq(SkillExpTypes.SKILL_LEARN learn)
    {
        SkillSeq seq = new SkillSeq();
        if (learn == null)
            return seq;
        seq.learn_pre_level_sq[1] = learn.init_unlock_level;
        seq.learn_pre_item_sq[1] = learn.init_unlock_tool_id;
        seq.learn_exp_money_sq[1] = learn.init_unlock_money;
        // Level L (2 to 63) reads entry L-2 of each upgrade array, so the learn record must supply
        // at least 62 entries; level 2 uses entry 0. An item is needed only when that level's tool
        // count is positive, and it is always upgrade_tool_id. Level 1 has no force cost.
        for (int level = 2; level < seq.learn_exp_money_sq.Length; level++)
        {
            seq.learn_pre_item_sq[level] = learn.upgradetool_num[level - 2] > 0 ? learn.upgrade_tool_id : 0;
            seq.learn_exp_force_sq[level] = learn.upgradeContribute[level - 2];
            seq.learn_exp_money_sq[level] = learn.upgradeMoney[level - 2];
        }
        return seq;
    }

    /// <summary>
    /// Returns the configured cooldown length parsed from the essence's expression. The ref
    /// overload instead reports the host's live cooldown state.
    /// </summary>
    public static int GetCoolTime(int idSkill)
    {
        SkillExpTypes.SKILL_ESSENCE essence = GetEssence(idSkill);
        if (essence != null)
        {
            string val = GetExprByIndex(essence.exp_cooldown_time);
            if (val != null)
                return int.Parse(val);
        }
        return 0;
    }

    public bool IsPerformHasWeakness_ByIndex(int idxPerform)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcessByIndex(idxPerform);
        return IsPerformHasWeakness(proc);
    }

    public static bool IsPerformHasWeakness(int idPerform)
    {
        SkillExpTypes.SKILL_PROCESS proc = GetProcessByID(idPerform);
        return IsPerformHasWeakness(proc);
    }

    /// <summary>
    /// Reads self account data slot 18, by fixed number, as an integer flag: nonzero means true,
    /// and a missing process or expression means false.
    /// </summary>
    public static bool IsPerformHasWeakness(SkillExpTypes.SKILL_PROCESS process)
    {
        if (process == null)
            return false;

        string val = GetExprByIndex(process.exp_self_account_data[18]);
        if (val == null)
            return false;

        return int.Parse(val) != 0;
    }

    public static SkillMoveType GetSkillMoveType(SkillExpTypes.SKILL_ESSENCE ess)
    {
        return (SkillMoveType)ess.move_type;
    }

    /// <summary>
    /// True when any cached slot has a move type other than MOVE_NONE. Empty slots are skipped
    /// rather than ending the scan.
    /// </summary>
    public bool IsSkillChangeSelfPos()
    {
        if (mSkillProcess == null)
            return false;
        for (int i = 0; i < mSkillProcess.Length; ++i)
        {
            SkillExpTypes.SKILL_PROCESS proc = mSkillProcess[i];
            if (proc == null)
                continue;
            if (proc.move_type != (int)GNETSKILL.SKILLMOVE_TYPE.MOVE_NONE)
                return true;
        }
        return false;
    }

    // use this interface to check whether any perform has the move type
    public bool IsSkillHasMoveByType(GNETSKILL.SKILLMOVE_TYPE type)
    {
        if (mSkillProcess == null)
            return false;
        for (int i = 0; i < mSkillProcess.Length; ++i)
        {
            SkillExpTypes.SKILL_PROCESS proc = mSkillProcess[i];
            if (proc == null)
                continue;
            if (proc.move_type == (int)type)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the process only when its class is PERFORM_TYPE_SUBOBJ; every other class gives
    /// null.
    /// </summary>
    public static SkillExpTypes.SKILL_PROCESS GetSubObjProcessByID(int idPerform)
    {
        if (idPerform == 0)
            return null;

        SkillExpTypes.SKILL_PROCESS proc = UEGlobal.GetSkillMan().GetProcess((uint)idPerform);
        if (proc != null && GetPerformClass(proc) == GNETSKILL.PERFORM_CLASS.PERFORM_TYPE_SUBOBJ)
            return proc;
        
        return null;
    }

    /// <summary>
    /// -1 marks an unknown skill, so it can be told apart from a real level_max.
    /// </summary>
    public static int GetSkillLevelMax(uint skillId)
    {
        SkillExpTypes.SKILL_ESSENCE e = UEGlobal.GetSkillMan().GetEssence(skillId);
        if (e != null)
        {
            return e.level_max;
        }
        return -1;
    }
}
