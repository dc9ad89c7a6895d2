/*
 * Loads skill templates from one binary asset into five id-keyed tables and answers lookups and
 * two skill checks from them. LoadData checks the leading version, then walks each SDATA_TYPE
 * value from SDT_SKILL_ESSENCE up to SDT_MAX. For each type it reads a count and hands that many
 * records to ReadRecord, which builds the matching record, lets it read itself and stores it under
 * its id. The getters return null for an unknown id. IsPassiveSkill and IsRuneSkill both read the
 * essence table, so they answer false until an essence for the id has been loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BelraVex;

/// <summary>
/// Skill templates read from one binary asset: a uint32 version (SkillExpTypes.SKILLDATA_VERSION),
/// then, for each SDATA_TYPE in order, an int32 count and that many records in the layout of the
/// record's ReadData.
/// </summary>
public class SkillsMan
{
    // SKILL_ESSENCE.origin of a skill that a rune grants.
    public const int SKILL_ORIGIN_RUNE = 1;

    /// <summary>
    /// Each table maps a record's id to the record; a later record with the same id replaces the
    /// earlier one. LoadData never clears these tables, so loading a second file adds to and
    /// overwrites what is already there.
    /// </summary>
    private Dictionary<uint, SkillExpTypes.SKILL_ESSENCE> mEssences = new Dictionary<uint, SkillExpTypes.SKILL_ESSENCE>();
    private Dictionary<uint, SkillExpTypes.SKILL_PROCESS> mProcesses = new Dictionary<uint, SkillExpTypes.SKILL_PROCESS>();
    private Dictionary<uint, SkillExpTypes.SKILL_EFFECT> mEffects = new Dictionary<uint, SkillExpTypes.SKILL_EFFECT>();
    private Dictionary<uint, SkillExpTypes.SKILL_BUFF> mBuffs = new Dictionary<uint, SkillExpTypes.SKILL_BUFF>();
    private Dictionary<uint, SkillExpTypes.SKILL_LEARN> mLearns = new Dictionary<uint, SkillExpTypes.SKILL_LEARN>();

    public bool LoadData(string path)
    {
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError("SkillsMan: no skill data " + path);
            return false;
        }
        try
        {
            // BinaryReader reads the asset's bytes in little-endian order, so the version and
            // counts must be stored that way.
            BinaryReader br = new BinaryReader(new MemoryStream(asset.bytes));
            uint version = br.ReadUInt32();
            // A version mismatch returns false before any record is read; the finally block still
            // releases the asset.
            if (version != SkillExpTypes.SKILLDATA_VERSION)
            {
                UELogMan.LogError("SkillsMan: skill data version " + version + ", expected " + SkillExpTypes.SKILLDATA_VERSION);
                return false;
            }
            // Sections are read in the enum's order, so the file must list its sections in the
            // same order; adding or moving an SDATA_TYPE value before SDT_MAX changes which bytes
            // each section is read from.
            for (SkillExpTypes.SDATA_TYPE type = SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE; type < SkillExpTypes.SDATA_TYPE.SDT_MAX; type++)
            {
                // A count of zero or less reads no records for that type and moves straight on to
                // the next count.
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    ReadRecord(type, br);
                }
            }
        }
        catch (Exception e)
        {
            // A short or broken file throws here and the load returns false, but records read
            // before the throw stay in the tables.
            UELogMan.LogError("SkillsMan: load " + path + " error: " + e.ToString());
            return false;
        }
        finally
        {
            // Runs on every path once the asset was found, including the version-mismatch return
            // and the error return.
            BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        }
        return true;
    }

    /// <summary>
    /// Each case creates a fresh record, lets its ReadData consume that record from the stream, and
    /// stores it by id; a type with no case here reads no bytes for its records.
    /// </summary>
    private void ReadRecord(SkillExpTypes.SDATA_TYPE type, BinaryReader br)
    {
        switch (type)
        {
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE:
                SkillExpTypes.SKILL_ESSENCE ess = new SkillExpTypes.SKILL_ESSENCE();
                ess.ReadData(br);
                mEssences[ess.id] = ess;
                break;
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_PROCESS:
                SkillExpTypes.SKILL_PROCESS proc = new SkillExpTypes.SKILL_PROCESS();
                proc.ReadData(br);
                mProcesses[proc.id] = proc;
                break;
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_EFFECT:
                SkillExpTypes.SKILL_EFFECT effect = new SkillExpTypes.SKILL_EFFECT();
                effect.ReadData(br);
                mEffects[effect.id] = effect;
                break;
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_BUFF:
                SkillExpTypes.SKILL_BUFF buff = new SkillExpTypes.SKILL_BUFF();
                buff.ReadData(br);
                mBuffs[buff.id] = buff;
                break;
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_LEARN:
                SkillExpTypes.SKILL_LEARN learn = new SkillExpTypes.SKILL_LEARN();
                learn.ReadData(br);
                mLearns[learn.id] = learn;
                break;
        }
    }

    public SkillExpTypes.SKILL_ESSENCE GetEssence(uint id)
    {
        SkillExpTypes.SKILL_ESSENCE ess;
        return mEssences.TryGetValue(id, out ess) ? ess : null;
    }

    public SkillExpTypes.SKILL_PROCESS GetProcess(uint id)
    {
        SkillExpTypes.SKILL_PROCESS proc;
        return mProcesses.TryGetValue(id, out proc) ? proc : null;
    }

    public SkillExpTypes.SKILL_LEARN GetLearn(uint id)
    {
        SkillExpTypes.SKILL_LEARN learn;
        return mLearns.TryGetValue(id, out learn) ? learn : null;
    }

    public SkillExpTypes.SKILL_BUFF GetBuff(uint id)
    {
        SkillExpTypes.SKILL_BUFF buff;
        return mBuffs.TryGetValue(id, out buff) ? buff : null;
    }

    public bool IsPassiveSkill(int id)
    {
        // A negative id wraps on the cast to uint, for example -1 becomes 4294967295, and it is
        // then looked up like any other id.
        SkillExpTypes.SKILL_ESSENCE ess = GetEssence((uint)id);
        return ess != null && ess.type == (uint)GNETSKILL.SKILL_TYPE.TYPE_PASSIVE;
    }

    public bool IsRuneSkill(int id)
    {
        SkillExpTypes.SKILL_ESSENCE ess = GetEssence((uint)id);
        // True only when an essence exists and its origin equals SKILL_ORIGIN_RUNE (1); a missing
        // essence gives false.
        return ess != null && ess.origin == SKILL_ORIGIN_RUNE;
    }
}
