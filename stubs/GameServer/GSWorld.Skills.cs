// Stands in for the game server's skills: learning a skill or a rune for its money and level, the
// one-key upgrade, and the rune a button casts.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LANRAREL;

public partial class GSWorld
{
    private const string SKILL_FILE = "Resources/Data/skills.bytes";

    private static Dictionary<uint, SkillExpTypes.SKILL_ESSENCE> sEssences;
    private static Dictionary<uint, SkillExpTypes.SKILL_LEARN> sLearns;
    private static Dictionary<uint, SkillExpTypes.SKILL_PROCESS> sProcesses;
    private static Dictionary<uint, double> sExpressions;

    // The skill records of the game's own data file and the values of its expressions
    // (Data/skill_expressions.txt), found as the templates are.
    private static void LoadSkills()
    {
        lock (sLock)
        {
            if (sEssences != null)
            {
                return;
            }
            sEssences = new Dictionary<uint, SkillExpTypes.SKILL_ESSENCE>();
            sLearns = new Dictionary<uint, SkillExpTypes.SKILL_LEARN>();
            sProcesses = new Dictionary<uint, SkillExpTypes.SKILL_PROCESS>();
            sExpressions = new Dictionary<uint, double>();
            string path = GSTemplates.FindData(SKILL_FILE);
            if (path == null)
            {
                return;
            }
            using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
            {
                br.ReadUInt32();
                for (SkillExpTypes.SDATA_TYPE type = SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE; type < SkillExpTypes.SDATA_TYPE.SDT_MAX; type++)
                {
                    int count = br.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        SkillExpTypes.SKILL_DATA_BASE rec = NewSkillRecord(type);
                        rec.ReadData(br);
                        if (rec is SkillExpTypes.SKILL_ESSENCE)
                        {
                            sEssences[rec.id] = (SkillExpTypes.SKILL_ESSENCE)rec;
                        }
                        else if (rec is SkillExpTypes.SKILL_LEARN)
                        {
                            sLearns[rec.id] = (SkillExpTypes.SKILL_LEARN)rec;
                        }
                        else if (rec is SkillExpTypes.SKILL_PROCESS)
                        {
                            sProcesses[rec.id] = (SkillExpTypes.SKILL_PROCESS)rec;
                        }
                    }
                }
            }
            foreach (string line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(path), "skill_expressions.txt")))
            {
                string[] parts = line.Split('\t');
                uint id;
                double value;
                if (parts.Length == 2 && uint.TryParse(parts[0], out id) && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    sExpressions[id] = value;
                }
            }
        }
    }

    private static SkillExpTypes.SKILL_DATA_BASE NewSkillRecord(SkillExpTypes.SDATA_TYPE type)
    {
        switch (type)
        {
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE:
                return new SkillExpTypes.SKILL_ESSENCE();
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_PROCESS:
                return new SkillExpTypes.SKILL_PROCESS();
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_EFFECT:
                return new SkillExpTypes.SKILL_EFFECT();
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_BUFF:
                return new SkillExpTypes.SKILL_BUFF();
            default:
                return new SkillExpTypes.SKILL_LEARN();
        }
    }

    // What the next level of the skill costs, -1 when the role may not learn it: level 1 is the
    // unlock (its level and money), each later level costs the learn table's money for the level
    // below, is no higher than the role's level, and a level without money is the top.
    private int LearnCost(int skill)
    {
        LoadSkills();
        SkillExpTypes.SKILL_ESSENCE ess;
        SkillExpTypes.SKILL_LEARN learn;
        if (!sEssences.TryGetValue((uint)skill, out ess) || !sLearns.TryGetValue(ess.learn_id, out learn))
        {
            return -1;
        }
        int level;
        mRole.skills.TryGetValue(skill, out level);
        if (level == 0)
        {
            return mRole.level >= learn.init_unlock_level ? learn.init_unlock_money : -1;
        }
        int money = learn.upgradeMoney[level - 1];
        return level + 1 <= mRole.level && money > 0 ? money : -1;
    }

    private void LearnSkill(int skill)
    {
        UEGSS2CHostLearnSkill re = Make<UEGSS2CHostLearnSkill>();
        re.skill_id = (ushort)skill;
        int cost = LearnCost(skill);
        if (cost < 0 || mRole.money < cost)
        {
            re.ret = (int)GS_ERROR.ERR_FATAL_ERR;
            Send(re);
            return;
        }
        int level;
        mRole.skills.TryGetValue(skill, out level);
        mRole.skills[skill] = level + 1;
        mRole.money -= cost;
        re.real_level = level + 1;
        re.base_level = (byte)(level + 1);
        Send(re);
        SendMoney();
    }

    // The learned skills that a button casts (the rune skills only while active) go up one level
    // each in turn, while the money and the role's level allow.
    private void BatchLearnSkill()
    {
        LoadSkills();
        List<int> skills = new List<int>();
        foreach (int skill in mRole.skills.Keys)
        {
            SkillExpTypes.SKILL_ESSENCE ess;
            bool active = false;
            foreach (KeyValuePair<string, int> v in mRole.vars)
            {
                active |= v.Key.StartsWith("rune.") && v.Value == skill;
            }
            if (sEssences.TryGetValue((uint)skill, out ess) && (ess.origin != SkillsMan.SKILL_ORIGIN_RUNE || active))
            {
                skills.Add(skill);
            }
        }
        skills.Sort();
        List<UEGSS2CBatchLearnSkillRe.LearnPair> pairs = new List<UEGSS2CBatchLearnSkillRe.LearnPair>();
        for (bool learnt = true; learnt; )
        {
            learnt = false;
            foreach (int skill in skills)
            {
                int cost = LearnCost(skill);
                if (cost >= 0 && mRole.money >= cost)
                {
                    mRole.money -= cost;
                    mRole.skills[skill]++;
                    learnt = true;
                }
            }
        }
        foreach (int skill in skills)
        {
            UEGSS2CBatchLearnSkillRe.LearnPair pair = new UEGSS2CBatchLearnSkillRe.LearnPair();
            pair.skill_id = skill;
            pair.base_level = mRole.skills[skill];
            pairs.Add(pair);
        }
        UEGSS2CBatchLearnSkillRe re = Make<UEGSS2CBatchLearnSkillRe>();
        re.learn_pair = pairs.ToArray();
        Send(re);
        SendMoney();
    }

    // A learned rune becomes the one its button casts ("rune.<button>" keeps its skill).
    private void ActivateRuneSkill(UEGSC2SActivateRuneSkill op)
    {
        int level;
        if (!mRole.skills.TryGetValue(op.skill_id, out level) || level <= 0)
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = (int)GS_ERROR.ERR_FATAL_ERR;
            Send(err);
            return;
        }
        mRole.vars["rune." + op.skill_type] = op.skill_id;
        UEGSS2CActivateRuneSkillRe re = Make<UEGSS2CActivateRuneSkillRe>();
        re.skill_type = op.skill_type;
        re.skill_id = op.skill_id;
        Send(re);
    }

    // The runes that the role's buttons cast, as each activation told them.
    private void SendActiveRunes()
    {
        foreach (KeyValuePair<string, int> v in mRole.vars)
        {
            int button;
            if (v.Key.StartsWith("rune.") && int.TryParse(v.Key.Substring(5), out button))
            {
                UEGSS2CActivateRuneSkillRe re = Make<UEGSS2CActivateRuneSkillRe>();
                re.skill_type = button;
                re.skill_id = v.Value;
                Send(re);
            }
        }
    }
}
