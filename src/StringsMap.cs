/*
 * Loads a table from key to text out of a UTF-8 text asset and returns texts by key. LoadData
 * clears the table only after the asset is found, so a missing file leaves the earlier table in
 * place. It then parses the lines and releases the asset. GetString returns null for a null or
 * unknown key.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using BelraVex;

/// <summary>
/// A localized string table: one "KEY&lt;TAB&gt;text" a line, UTF-8; empty lines and lines
/// starting with '#' are skipped, and "\n" in a text stands for a line break.
/// </summary>
public class StringsMap
{
    private Dictionary<string, string> mStrings = new Dictionary<string, string>();

    public bool LoadData(string path)
    {
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError("StringsMap: no file " + path);
            return false;
        }
        mStrings.Clear();
        using (StringReader reader = new StringReader(Encoding.UTF8.GetString(asset.bytes)))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                int tab = line.IndexOf('\t');
                // A line with no tab, or with a tab at position 0 (an empty key), is logged and
                // skipped.
                if (tab <= 0)
                {
                    UELogMan.LogError("StringsMap: bad line in " + path + ": " + line);
                    continue;
                }
                // A repeated key keeps the last line's text. The two characters backslash and n
                // become a newline, so "a\nb" in the file shows as two lines.
                mStrings[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
            }
        }
        BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        return true;
    }

    public string GetString(string key)
    {
        string text;
        if (key != null && mStrings.TryGetValue(key, out text))
        {
            return text;
        }
        return null;
    }
}
