/*
 * Loads skill button layouts from the SkillShortcutList root. Its shortcutSet elements nest macros
 * per button, rune skills per rune position, and skill cells. Its profession elements map each
 * branch of a profession to a shortcut set id. The two kinds are joined only at lookup time, in
 * GetSkillShortcutByProfessionAndBranch, so they may appear in either order, and a profession
 * naming a set id that was never loaded just yields null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using BelraVex;

/// <summary>
/// One profession's id, name and per-branch shortcut set choice, read from a profession element.
/// </summary>
public class ProfessionSkillShortcut
{      
    public int professionId;
    public string name;
    /// <summary>
    /// Keyed by branch number; each value holds the shortcut set id for that branch.
    /// </summary>
    public Dictionary<int, ProfessionBranch> shortCuts = new Dictionary<int, ProfessionBranch>();
}

public class ProfessionBranch
{
    public int branch;           //需要传递
    public int shortcutsetID;    
}

public class SkillShortcutSet
{
    public int id;
    /// <summary>
    /// Keyed by button id, as read from each macro element's id.
    /// </summary>
    public Dictionary<int, SkillMacro> skillMacroDic = new Dictionary<int, SkillMacro>();

    public SkillMacro GetSkillMacro(int btnID)
    {
        SkillMacro macro;
        if (skillMacroDic.TryGetValue(btnID, out macro))
        {
            return macro;
        }
        return null;
    }
}

public class RuneSkill
{
    public int runePos;
    public int defaultSkillId;
    public int[] postSkillIDs;
    public List<RuneSkillCell> skillCellList = new List<RuneSkillCell>();
}

public class SkillMacro
{
    public int btnId;
    /// <summary>
    /// Keyed by rune position; a repeated position keeps the first rune skill.
    /// </summary>
    public Dictionary<int, RuneSkill> runeSkillDic = new Dictionary<int, RuneSkill>();

    public RuneSkill GetRuneSkill(int runePos)
    {
        RuneSkill skill;
        if (runeSkillDic.TryGetValue(runePos, out skill))
        {
            return skill;
        }
        return null;
    }
}

public class RuneSkillCell
{
    public int skillId;
    public int priority;
    public int premiseSkillId;
    /// <summary>
    /// A negative configured activeTime is stored as 0.
    /// </summary>
    public uint premiseSkillActiveTime;
}

public class UESkillShortcutConfig : UEXmlConfigBase
{
    public Dictionary<int, SkillShortcutSet> ShortcutsetDic = new Dictionary<int, SkillShortcutSet>();
    public Dictionary<int, ProfessionSkillShortcut> ProfessionshortcutConfig = new Dictionary<int, ProfessionSkillShortcut>();

    /// <summary>
    /// Resolves in two steps, first profession id and branch to a set id, then set id to the set; a
    /// miss at any step gives null.
    /// </summary>
    public SkillShortcutSet GetSkillShortcutByProfessionAndBranch(int professionId, int branch)
    {
        ProfessionSkillShortcut skillShortcut = null;
        ProfessionshortcutConfig.TryGetValue(professionId, out skillShortcut);
        if(skillShortcut != null)
        {
            ProfessionBranch setBranch = null;
            skillShortcut.shortCuts.TryGetValue(branch, out setBranch);
            if (setBranch != null)
            {
                return GetShortcutsetByID(setBranch.shortcutsetID);
            }
        }
        return null;
    }

    public SkillShortcutSet GetShortcutsetByID(int id)
    {
        SkillShortcutSet set = null;
        ShortcutsetDic.TryGetValue(id, out set);
        return set;
    }

    protected override void ParseData(XmlDocument document)
    {
        // Both maps are cleared first, so a repeated parse replaces rather than merges.
        ShortcutsetDic.Clear();
        ProfessionshortcutConfig.Clear();

        XmlElement rootElement = document["SkillShortcutList"];
        // Children other than shortcutSet and profession are ignored.
        foreach (XmlElement element in rootElement)
        {
            if (element.Name == "shortcutSet")
            {
                SkillShortcutSet skillShortcutSet = new SkillShortcutSet();
                skillShortcutSet.id = UEXmlTools.GetInt(element, "id", true);

                foreach (XmlElement macroElement in element)
                {
                    SkillMacro macro = new SkillMacro();
                    macro.btnId = UEXmlTools.GetInt(macroElement, "id", true);

                    foreach (XmlElement runeSkillElement in macroElement)
                    {
                        RuneSkill runeSkill = new RuneSkill();
                        // Each rune skill element also supplies a default skill id and a list of
                        // follow-up ids, and its child elements become RuneSkillCell entries in
                        // load order.
                        runeSkill.runePos = UEXmlTools.GetInt(runeSkillElement, "id", true);
                        runeSkill.defaultSkillId = UEXmlTools.GetInt(runeSkillElement, "defaultSkillId", true);
                        runeSkill.postSkillIDs = UEXmlTools.GetIntArray(runeSkillElement, "postSkillIDs");

                        foreach (XmlElement cellElement in runeSkillElement)
                        {
                            RuneSkillCell cell = new RuneSkillCell();
                            cell.skillId = UEXmlTools.GetInt(cellElement, "skillId", true);
                            cell.priority = UEXmlTools.GetInt(cellElement, "priority", true);
                            cell.premiseSkillId = UEXmlTools.GetInt(cellElement, "premiseSkillId");
                            // Mathf.Max keeps the cast from wrapping: -1 becomes 0 instead of
                            // 4294967295, while 300 stays 300.
                            cell.premiseSkillActiveTime = (uint)Mathf.Max(0, UEXmlTools.GetInt(cellElement, "activeTime"));

                            runeSkill.skillCellList.Add(cell);
                        }

                        if (!macro.runeSkillDic.ContainsKey(runeSkill.runePos))
                        {
                            macro.runeSkillDic.Add(runeSkill.runePos, runeSkill);
                        }
                        else
                        {
                            UELogMan.LogError("already contains key : runeSkill.runePos = " + runeSkill.runePos,
                                LoggerFile.LF_DEFAULT);
                        }
                    }

                    // Dictionary.Add throws ArgumentException on a repeated button id within a
                    // set, and likewise on a repeated set id below, whereas repeated rune
                    // positions are only logged.
                    skillShortcutSet.skillMacroDic.Add(macro.btnId, macro);
                }

                ShortcutsetDic.Add(skillShortcutSet.id, skillShortcutSet);
            }

            else if (element.Name == "profession")
            {
                ProfessionSkillShortcut skillShortcut = new ProfessionSkillShortcut();

                skillShortcut.professionId = UEXmlTools.GetInt(element, "id", true);
                skillShortcut.name = UEXmlTools.GetStr(element, "name", true);

                foreach (XmlElement proElement in element)
                {
                    ProfessionBranch cell = new ProfessionBranch();

                    cell.branch = UEXmlTools.GetInt(proElement, "branch", true);
                    cell.shortcutsetID = UEXmlTools.GetInt(proElement, "shortcutsetID", true);

                    // The scan only logs when another branch of this profession already uses the
                    // same set id, and the branch is still added. A repeated branch number, or a
                    // repeated profession id at the end, makes Dictionary.Add throw.
                    foreach (var item in skillShortcut.shortCuts)
                    {
                        if (item.Value.shortcutsetID == cell.shortcutsetID)
                        {
                            UELogMan.LogError("shortcutsetID (" + cell.shortcutsetID + ") already exist in profession " + skillShortcut.name + "(id:" + skillShortcut.professionId + ")",
                                LoggerFile.LF_DEFAULT);
                            break;
                        }
                    }
                    skillShortcut.shortCuts.Add(cell.branch,cell);
                }

                ProfessionshortcutConfig.Add(skillShortcut.professionId, skillShortcut);
            }
        }
    }

}
