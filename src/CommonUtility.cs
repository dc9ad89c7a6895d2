using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using BelraVex;

public static class CommonUtility
{
    /// <summary>
    /// Reads a fixed block of length UTF-16 units; the text ends at the first NUL.
    /// </summary>
    public static string ReadUnicodeString(BinaryReader br, int length)
    {
        string text = Encoding.Unicode.GetString(br.ReadBytes(length * 2));
        int end = text.IndexOf('\0');
        return end < 0 ? text : text.Substring(0, end);
    }

    public static string ConvertListToString(IEnumerable list)
    {
        StringBuilder sb = new StringBuilder("[");
        foreach (object item in list)
        {
            if (sb.Length > 1)
            {
                sb.Append(", ");
            }
            sb.Append(item);
        }
        return sb.Append("]").ToString();
    }

    /// <summary>
    /// An asset through the resource manager (which also reads bundles), or straight from
    /// Resources when fromBundle is false.
    /// </summary>
    public static object GetAsset(string resPath, bool fromBundle = true)
    {
        if (fromBundle && BelraVexRoot.ResMgr != null)
        {
            return BelraVexRoot.ResMgr.GetAsset(resPath);
        }
        return Resources.Load(BelraVexFileUtil.GetPathByName(resPath, true));
    }
}
