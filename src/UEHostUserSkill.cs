/*
 * Keeps the host's learned skills as UESkill objects keyed by skill id, each holding its base
 * level. InitSkillMap replaces the whole map from a server list, and OnHostLearnSkill changes one
 * entry; both go through AddSkill, where a level of 0 removes the skill. The lookups read only
 * this map. ApplySkillShortcut casts a skill, and when the host is mounted it first requests a
 * dismount.
 */
using System.Collections.Generic;

/// <summary>
/// 主角拥有技能，包括默认技能等
/// </summary>
public class UEHostUserSkill
{
    private Dictionary<int, UESkill> mLearnedSkillDic = new Dictionary<int, UESkill>();

    public UEHostUserSkill()
    {
    }

    /// <summary>
    /// When an id appears twice in the data, the error is logged and the first entry is kept.
    /// </summary>
    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] data)
    {
        mLearnedSkillDic.Clear();
        for (int i = 0; i < data.Length;++i)
        {
            if (mLearnedSkillDic.ContainsKey(data[i].idSkill))
            {
                BelraVex.UELogMan.LogError("contains the same skill, id = " + data[i].idSkill);
            }
            else
            {
                AddSkill((int)data[i].idSkill, (byte)data[i].level);
            }
        }
    }

    //主角升级了某个技能
    public void OnHostLearnSkill(ushort idSkill, byte level)
    {
        AddSkill((int)idSkill, (byte)level);
    }

    /// <summary>
    /// Id 0 is treated as no skill. Learned skills outside the positive class also return null.
    /// </summary>
    public UESkill GetPositiveSkillByID(int id)
    {
        if (id == 0)
        {
            return null;
        }

        UESkill skill = GetSkill(id);
        if (skill != null && skill.InPositiveClass())
        {
            return skill;
        }
        return null;
    }
    //公共级别
    public int GetCommonLevel()
    {
        // Always returns 0.
        return 0;
    }

    public UESkill GetSkill(int id)
    {
        UESkill value = null;

        mLearnedSkillDic.TryGetValue(id, out value);
        return value;

    }

    
    public bool ApplySkillShortcut(int idSkill, bool showHint)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();

        if (null == hostPlayer)
        {
            return false;
        }

        // While mounted, the method sends a dismount request with the current mount id and stores
        // the skill in skillToCast, so no cast happens in this call. Without a host user it casts
        // directly.
        if (hostPlayer.MountID > 0)
        {
            var hostUser = UEGlobal.GetHostUser();
            if (hostUser != null)
            {
                hostUser.HostMount.RequestMount(0, (int)hostPlayer.MountID);
                //cast skill
                hostPlayer.skillToCast = idSkill;
                BelraVex.UELogMan.LogError("Mount Off-------Cast Skill");
            }
            else
            {
                hostPlayer.skillHandeler.CastSkill(idSkill, false, 0, showHint);
            }
            
        }
        else
        {
            hostPlayer.skillHandeler.CastSkill(idSkill, false, 0, showHint);
        }
        

        // Returns true once a cast or dismount has been requested, not after a cast has succeeded.
        return true;
    }

    public int GetSkillLevel(int id)
    {
        UESkill skill = GetSkill(id);
        if (skill != null)
        {
            return skill.GetBaseLevel();
        }

        // Unlearned skills report level 0.
        return 0;
    }


    /// <summary>
    /// An existing skill has its level changed in place, so other code holding that UESkill sees
    /// the new level. If CreateSkill returns null, the error is logged and nothing is stored.
    /// </summary>
    private void AddSkill(int idSkill, byte level)
    {
        if (mLearnedSkillDic != null)
        {
            if (level > 0)
            {
                if (mLearnedSkillDic.ContainsKey(idSkill))
                {
                    UESkill it = null;
                    mLearnedSkillDic.TryGetValue(idSkill, out it);
                    if (it != null)
                    {
                        it.SetBaseLevel(level);
                    }

                }
                else
                {
                    UESkill skill = UESkill.CreateSkill(idSkill);
                    if(skill != null)
                    {
                        skill.SetBaseLevel(level);
                        mLearnedSkillDic.Add(idSkill, skill);
                    }
                    else
                    {
                        BelraVex.UELogMan.LogError("can not create skill, id = " + idSkill);
                    }

                }
            }
            else
            {
                if (mLearnedSkillDic.ContainsKey(idSkill))
                {
                    mLearnedSkillDic.Remove(idSkill);
                }
            }
        }

    }

}
