/*
 * Keeps one shared table of expression texts keyed by uint id, filled from a text asset and read
 * through lookups. InitData must run before any lookup can find anything. It empties the table,
 * keeps each line whose text before the first tab is a number, and then releases the asset.
 * GetNumByID turns a stored text into a double: either a caller-given parameter for a pN reference
 * or a parsed number, and 0 otherwise.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using BelraVex;

/// <summary>
/// The skill data refers to its values by expression id. The expressions are read from a text
/// asset, one "id&lt;TAB&gt;expression" a line: a number, a reference pN to the N-th pre-reference
/// parameter of the caller, or a text.
/// </summary>
public class SkillExpressionMan
{
    public const string EXPRESSION_FILE = "Data&skill_expressions";

    private static SkillExpressionMan msInstance = new SkillExpressionMan();
    private Dictionary<uint, string> mExpressions = new Dictionary<uint, string>();

    public static SkillExpressionMan Instance
    {
        get { return msInstance; }
    }

    public static void InitData()
    {
        // The table is emptied first, so calling InitData again replaces it; if the asset is then
        // missing, the table stays empty.
        msInstance.mExpressions.Clear();
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(EXPRESSION_FILE) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError("SkillExpressionMan: no file " + EXPRESSION_FILE);
            return;
        }
        using (StringReader reader = new StringReader(Encoding.UTF8.GetString(asset.bytes)))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int tab = line.IndexOf('\t');
                uint id;
                // tab > 0 skips lines with no tab or an empty id, and an id that is not a uint is
                // skipped too; a repeated id keeps the last line's text.
                if (tab > 0 && uint.TryParse(line.Substring(0, tab), out id))
                {
                    msInstance.mExpressions[id] = line.Substring(tab + 1);
                }
            }
        }
        BelraVexRoot.ResMgr.ReleaseAsset(EXPRESSION_FILE, true);
    }

    public string GetExpression(uint id)
    {
        string expr;
        // An unknown id gives an empty string, which GetNumByID turns into 0.
        return mExpressions.TryGetValue(id, out expr) ? expr : string.Empty;
    }

    public double GetNumByID(uint id, float[] preRefParams = null)
    {
        string expr = GetExpression(id).Trim();
        double value;
        int index;
        // Length > 1 needs at least one character after 'p'. Example: "p2" with parameters {1, 5,
        // 9} gives 9; an index at or past the array's end, or a null array, gives 0.
        if (expr.Length > 1 && expr[0] == 'p' && int.TryParse(expr.Substring(1), out index))
        {
            return preRefParams != null && index < preRefParams.Length ? preRefParams[index] : 0;
        }
        // The invariant culture makes "1.5" parse the same on any device locale; text that is
        // neither a pN reference nor a number gives 0.
        if (double.TryParse(expr, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return 0;
    }

    public string GetStringByID(uint id, float[] preRefParams = null)
    {
        return GetExpression(id);
    }
}
