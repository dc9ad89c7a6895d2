/*
 * Holds per-buff effect paths parsed from a List XML root and resolves them by buff id or by
 * profession and branch. ParseData builds one BuffLevelShowInfo per child and registers the same
 * object twice, under its levelBuffId and under its maxBuffId, so both lookup dictionaries share
 * entries. GetResPathByProfession searches only the levelBuffId dictionary, matching against each
 * entry's profession and branch pairs.
 */
using System.Collections.Generic;
using System.Xml;

public class BuffLevelShowInfo
{
    public int levelBuffId;
    public int maxBuffId;
    public string levelEffectPath;
    public string MaxEffectPath;
    public string btnEffectPath;
    /// <summary>
    /// Profession and branch pairs that this entry's effects apply to, filled by AddProfBranch
    /// during parsing.
    /// </summary>
    public List<ProfessionBranch> proBranchList = new List<ProfessionBranch>();

    public void AddProfBranch(int prof, int branch)
    {
        ProfessionBranch pb = new ProfessionBranch();
        pb.profession = prof;
        pb.branch = branch;
        proBranchList.Add(pb);
    }

    public class ProfessionBranch
    {
        public int profession;
        public int branch;
    }
}

public class UEBuffLevelShowConfig : UEXmlConfigBase
{
    public Dictionary<int, BuffLevelShowInfo> _buffLevelShowContainer = new Dictionary<int, BuffLevelShowInfo>();

    public Dictionary<int, BuffLevelShowInfo> _buffBtnShowContainer = new Dictionary<int, BuffLevelShowInfo>();

    public UEBuffLevelShowConfig()
    {
    }

    public BuffLevelShowInfo GetBuffLevelShowInfo(int buffId)
    {
        BuffLevelShowInfo res = null;
        _buffLevelShowContainer.TryGetValue(buffId, out res);
        return res;
    }

    public BuffLevelShowInfo GetBuffBtnShowInfo(int buffId)
    {
        BuffLevelShowInfo res = null;
        _buffBtnShowContainer.TryGetValue(buffId, out res);
        return res;
    }

    /// <summary>
    /// Writes the three paths of a matching entry into the ref arguments; when nothing matches,
    /// they keep the caller's values. Every entry and pair is checked without stopping, so if
    /// several match, the last one visited wins.
    /// </summary>
    public void GetResPathByProfession(int profession, int branch, ref string levelEffectPath, ref string levelMaxEffectPath, ref string btnEffectPath)
    {
        // A branch of 0 is treated as branch 1, so a caller passing (2, 0) matches a pair stored
        // as (2, 1).
        if (branch == 0)
        {
            branch = 1;
        }
        List<int> keys = new List<int>(_buffLevelShowContainer.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            BuffLevelShowInfo buffLevelInfo = null;
            _buffLevelShowContainer.TryGetValue(keys[i], out buffLevelInfo);
            if (buffLevelInfo != null)
            {
                for (int j = 0; j < buffLevelInfo.proBranchList.Count; j++)
                {
                    if (buffLevelInfo.proBranchList[j].profession == profession && buffLevelInfo.proBranchList[j].branch == branch)
                    {
                        levelEffectPath = buffLevelInfo.levelEffectPath;
                        levelMaxEffectPath = buffLevelInfo.MaxEffectPath;
                        btnEffectPath = buffLevelInfo.btnEffectPath;
                    }
                }
            }
        }
    }

    protected override void ParseData(XmlDocument document)
    {
        _buffLevelShowContainer.Clear();
        _buffBtnShowContainer.Clear();
        XmlElement root = document["List"];
        foreach (XmlElement groupNode in root)
        {
            BuffLevelShowInfo buffLevelInfo = new BuffLevelShowInfo();
            buffLevelInfo.levelBuffId = UEXmlTools.GetInt(groupNode, "levelBuffId");
            // The flat list is read as pairs, so 3,1,3,2 gives the entry (3,1) and (3,2). Because
            // length / 2 drops a trailing odd value, 5 numbers give 2 pairs.
            int[] proBranchArray = UEXmlTools.GetIntArray(groupNode, "profession");
            int length = proBranchArray.Length / 2;
            for (int i = 0; i < length; i++)
            {
                buffLevelInfo.AddProfBranch(proBranchArray[i * 2], proBranchArray[i * 2 + 1]);
            }
            buffLevelInfo.maxBuffId = UEXmlTools.GetInt(groupNode, "maxBuffId");
            buffLevelInfo.levelEffectPath = groupNode.SelectSingleNode("levelEffectPath").InnerText;
            buffLevelInfo.MaxEffectPath = groupNode.SelectSingleNode("levelMaxEffectPath").InnerText;
            buffLevelInfo.btnEffectPath = groupNode.SelectSingleNode("btnEffectPath").InnerText;

            // Duplicate ids are skipped silently, and each dictionary keeps its first entry.
            if (!_buffLevelShowContainer.ContainsKey(buffLevelInfo.levelBuffId))
            {
                _buffLevelShowContainer.Add(buffLevelInfo.levelBuffId, buffLevelInfo);
            }
            if (!_buffBtnShowContainer.ContainsKey(buffLevelInfo.maxBuffId))
            {
                _buffBtnShowContainer.Add(buffLevelInfo.maxBuffId, buffLevelInfo);
            }
        }
    }
}
