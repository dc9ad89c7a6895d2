/*
 * Reads typed values out of XML, either from attributes (the Get* methods) or from the text of
 * child elements (the TagGet* methods), and writes values back with an XmlTextWriter. The
 * attribute readers log a missing or empty attribute through UELogMan unless showErrorLog is
 * false, then fall back to 0, false, null or Vector3.zero. Text that fails to parse also yields 0,
 * with no log. The tag readers always log a missing node and return empty arrays instead of null.
 * AddArray and AddTagArray join items with commas in the invariant culture, matching the
 * comma-splitting readers, so values round-trip attribute to attribute and tag to tag.
 */
using System.Collections;
using System.Globalization;
using System.Xml;
using BelraVex;
using UnityEngine;

public class UEXmlTools
{
    /// <summary>
    /// A missing attribute logs an error and an empty value logs a warning, each only when
    /// showErrorLog is true, and both return 0.
    /// </summary>
    public static int GetInt(XmlElement element, string key, bool showErrorLog = true)
    {
        XmlAttribute att = element.GetAttributeNode(key);
        if (att == null)
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : cannot find key " + key));
            }
            return 0;
        }
        string str = att.Value;
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogWarning(("Xml error : value is null or empty " + key));
            }
            return 0;
        }
        int res = 0;
        // A failed parse leaves res at 0 with no log, so "12.5", "abc" or a value above
        // int.MaxValue all read as 0, the same as a real 0.
        int.TryParse(str, out res);
        return res;
    }

    /// <summary>
    /// Uses the same lookup and logging as GetInt, but parses as uint.
    /// </summary>
    public static uint GetUInt(XmlElement element, string key, bool showErrorLog = true)
    {
        XmlAttribute att = element.GetAttributeNode(key);
        if (att == null)
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : cannot find key " + key));
            }
            return 0;
        }
        string str = att.Value;
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogWarning(("Xml error : value is null or empty " + key));
            }
            return 0;
        }
        uint res = 0;
        // Negative text such as "-1" fails to parse and reads as 0 without a log.
        uint.TryParse(str, out res);
        return res;
    }

    /// <summary>
    /// Unlike the numeric readers, an empty value is still returned (as the empty string) after the
    /// warning; only a missing attribute gives null.
    /// </summary>
    public static string GetStr(XmlElement element, string key, bool showErrorLog = true)
    {
        XmlAttribute att = element.GetAttributeNode(key);
        if (att == null)
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : cannot find key " + key));
            }
            return null;
        }
        string str = att.Value;
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogWarning(("Xml error : value is null or empty " + key));
            }
        }
        return str;
    }

    public static bool GetBool(XmlElement element, string key, bool showErrorLog = true)
    {
        // GetStr already logs a missing or empty attribute, so with showErrorLog true such a case
        // is logged twice, once there and once below.
        string str = GetStr(element, key, showErrorLog);
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogWarning(("Xml error : value is null or empty " + key));
            }
            return false;
        }
        // The match is case-sensitive, so "True" or "1" logs this error even when showErrorLog is
        // false, and then reads as false.
        if (!str.Equals("true") && !str.Equals("false"))
        {
            UELogMan.LogError(("Xml error : load bool value(" + key + ") error : " + str + " is not true/false"));
        }
        return str.Equals("true");
    }

    public static float GetFloat(XmlElement element, string key, bool showErrorLog = true)
    {
        XmlAttribute att = element.GetAttributeNode(key);
        if (att == null)
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : cannot find key " + key));
            }
            return 0f;
        }
        string str = att.Value;
        // Here an empty value is logged as an error, where GetInt and GetUInt log only a warning.
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : value is null or empty " + key));
            }
            return 0f;
        }
        // AllowThousands lets "1,000.5" read as 1000.5; text that fails to parse leaves res at 0.
        float res = 0f;
        // Parsing uses the invariant culture, so a value like "1.5" reads the same on every machine.
        float.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out res);
        return res;
    }

    /// <summary>
    /// Parses a comma-separated attribute into ints; a missing or empty attribute returns null
    /// rather than an empty array.
    /// </summary>
    public static int[] GetIntArray(XmlElement element, string key, bool showErrorLog = true)
    {
        XmlAttribute att = element.GetAttributeNode(key);
        if (att == null)
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : cannot find key " + key));
            }
            return null;
        }
        string str = att.Value;
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : value is null or empty " + key));
            }
            return null;
        }
        // Every comma starts a new element, so "1,,3" gives [1, 0, 3] and the trailing comma in
        // "1,2," adds a final 0; an element that fails to parse becomes 0.
        string[] arr = str.Split(new char[] { ',' });
        int[] res = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            int value = 0;
            // int.TryParse accepts leading and trailing spaces, so "1, 2" still gives [1, 2].
            int.TryParse(arr[i], out value);
            res[i] = value;
        }
        return res;
    }

    /// <summary>
    /// Float counterpart of GetIntArray, with the same null returns and invariant-culture parsing.
    /// </summary>
    public static float[] GetFloatArray(XmlElement element, string key, bool showErrorLog = true)
    {
        XmlAttribute att = element.GetAttributeNode(key);
        if (att == null)
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : cannot find key " + key));
            }
            return null;
        }
        string str = att.Value;
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : value is null or empty " + key));
            }
            return null;
        }
        // The split happens before parsing, so a thousands separator never survives: "1,000"
        // becomes [1, 0], not [1000].
        string[] arr = str.Split(new char[] { ',' });
        float[] res = new float[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            float value = 0f;
            float.TryParse(arr[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
            res[i] = value;
        }
        return res;
    }

    /// <summary>
    /// Parses "x,y" or "x,y,z", with or without surrounding parentheses, so the "(1.0, 2.0, 3.0)"
    /// form produced by Vector3.ToString is accepted.
    /// </summary>
    public static Vector3 GetVector3(XmlElement element, string key, bool showErrorLog = true)
    {
        XmlAttribute att = element.GetAttributeNode(key);
        if (att == null)
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : cannot find key " + key));
            }
            return Vector3.zero;
        }
        string str = att.Value;
        if (string.IsNullOrEmpty(str))
        {
            if (showErrorLog)
            {
                UELogMan.LogError(("Xml error : value is null or empty " + key));
            }
            return Vector3.zero;
        }

        // Trimming first lets " (1,2,3) " be recognised as parenthesised.
        str = str.Trim();
        if (str.StartsWith("(") && str.EndsWith(")"))
        {
            str = str.Substring(1, str.Length - 2);
        }

        string[] subStrs = str.Split(new char[] { ',' });
        if (subStrs != null)
        {
            float x = 0;
            float y = 0;
            float z = 0;
            // Two parts leave z at 0, so "4,5" gives (4, 5, 0); any other count, such as "1" or
            // "1,2,3,4", falls through to the format error and Vector3.zero.
            if (subStrs.Length == 2 || subStrs.Length == 3)
            {
                // A component that fails to parse is logged and stays 0, but the vector is still
                // returned, so "a,2,3" gives (0, 2, 3).
                if (!float.TryParse(subStrs[0].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x))
                {
                    if (showErrorLog)
                    {
                        UELogMan.LogError(("Xml error : x Parse error " + subStrs[0]));
                    }
                }
                if (!float.TryParse(subStrs[1].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y))
                {
                    if (showErrorLog)
                    {
                        UELogMan.LogError(("Xml error : y Parse error " + subStrs[1]));
                    }
                }
                if (subStrs.Length == 3 && !float.TryParse(subStrs[2].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z))
                {
                    if (showErrorLog)
                    {
                        UELogMan.LogError(("Xml error : z Parse error " + subStrs[2]));
                    }
                }
                return new Vector3(x, y, z);
            }
        }
        if (showErrorLog)
        {
            UELogMan.LogError(("Xml error : format error " + str));
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Writes key="val" on the element whose start tag the writer has open, so it must be called
    /// after WriteStartElement and before any content of that element.
    /// </summary>
    public static void AddElement(XmlTextWriter writer, string key, string val)
    {
        writer.WriteStartAttribute(key, null);
        writer.WriteString(val);
        writer.WriteEndAttribute();
    }

    /// <summary>
    /// Joins items formatted with the invariant culture and commas, the format GetIntArray and GetFloatArray split on.
    /// An empty list writes an empty attribute, which those readers log as an error and return null
    /// for.
    /// </summary>
    public static void AddArray(XmlTextWriter writer, string key, IList valList)
    {
        string str = string.Empty;
        for (int i = 0; i < valList.Count; i++)
        {
            str += System.Convert.ToString(valList[i], CultureInfo.InvariantCulture);
            // The comma goes only between items, so [1, 2, 3] gives "1,2,3"; a trailing comma
            // would read back as an extra 0.
            if (i < (valList.Count - 1))
            {
                str += ",";
            }
        }
        UEXmlTools.AddElement(writer, key, str);
    }

    /// <summary>
    /// Writes &lt;key&gt;val&lt;/key&gt; as a child element; WriteValue escapes markup characters,
    /// and the tag readers get the text back through InnerText.
    /// </summary>
    public static void AddTagElement(XmlTextWriter writer, string key, string val)
    {
        writer.WriteStartElement(key);
        writer.WriteValue(val);
        writer.WriteEndElement();
    }

    /// <summary>
    /// Joins items with commas as AddArray does, but as element text for TagGetIntArray and
    /// TagGetFloatArray; an empty list writes an empty element that those readers return as a
    /// zero-length array.
    /// </summary>
    public static void AddTagArray(XmlTextWriter writer, string key, IList valList)
    {
        string str = string.Empty;
        for (int i = 0; i < valList.Count; i++)
        {
            str += System.Convert.ToString(valList[i], CultureInfo.InvariantCulture);
            if (i < (valList.Count - 1))
            {
                str += ",";
            }
        }
        UEXmlTools.AddTagElement(writer, key, str); 
    }

    /// <summary>
    /// key goes to SelectSingleNode, so it is an XPath expression, and a plain name matches the
    /// first child element of that name. A missing node is always logged; an empty one returns 0
    /// silently.
    /// </summary>
    public static int TagGetInt(XmlElement element, string key)
    {
        XmlNode node = element.SelectSingleNode(key);
        if (node == null)
        {
            UELogMan.LogError(("Xml error : cannot find key " + key));
            return 0;
        }
        // InnerText joins the text of all descendants, so nested markup inside the tag is read as
        // one string.
        string str = node.InnerText;
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }
        int res = 0;
        int.TryParse(str, out res);
        return res;
    }

    /// <summary>
    /// An empty element gives the empty string; only a missing element gives null.
    /// </summary>
    public static string TagGetStr(XmlElement element, string key)
    {
        XmlNode node = element.SelectSingleNode(key);
        if (node == null)
        {
            UELogMan.LogError(("Xml error : cannot find key " + key));
            return null;
        }
        string str = node.InnerText;
        return str;
    }

    /// <summary>
    /// Float counterpart of TagGetInt, parsed with the invariant culture.
    /// </summary>
    public static float TagGetFloat(XmlElement element, string key)
    {
        XmlNode node = element.SelectSingleNode(key);
        if (node == null)
        {
            UELogMan.LogError(("Xml error : cannot find key " + key));
            return 0f;
        }
        string str = node.InnerText;
        if (string.IsNullOrEmpty(str))
        {
            return 0f;
        }
        float res = 0f;
        float.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out res);
        return res;
    }

    /// <summary>
    /// Unlike GetIntArray, missing or empty text gives a zero-length array, so callers can iterate
    /// without a null check.
    /// </summary>
    public static int[] TagGetIntArray(XmlElement element, string key)
    {
        XmlNode node = element.SelectSingleNode(key);
        if (node == null)
        {
            UELogMan.LogError(("Xml error : cannot find key " + key));
            return new int[0];
        }
        string str = node.InnerText;
        if (string.IsNullOrEmpty(str))
        {
            return new int[0];
        }
        string[] arr = str.Split(new char[] { ',' });
        int[] res = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            int value = 0;
            int.TryParse(arr[i], out value);
            res[i] = value;
        }
        return res;
    }

    /// <summary>
    /// Float counterpart of TagGetIntArray, with the same comma splitting and invariant-culture
    /// parsing.
    /// </summary>
    public static float[] TagGetFloatArray(XmlElement element, string key)
    {
        XmlNode node = element.SelectSingleNode(key);
        if (node == null)
        {
            UELogMan.LogError(("Xml error : cannot find key " + key));
            return new float[0];
        }
        string str = node.InnerText;
        if (string.IsNullOrEmpty(str))
        {
            return new float[0];
        }
        string[] arr = str.Split(new char[] { ',' });
        float[] res = new float[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            float value = 0f;
            float.TryParse(arr[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
            res[i] = value;
        }
        return res;
    }

    /// <summary>
    /// Reads "x,y" pairs separated by semicolons, so "1,2;3,4" gives [(1,2), (3,4)].
    /// </summary>
    public static Vector2[] TagGetPosArray(XmlElement element, string key)
    {
        XmlNode node = element.SelectSingleNode(key);
        if (node == null)
        {
            UELogMan.LogError(("Xml error : cannot find key " + key));
            return new Vector2[0];
        }
        string str = node.InnerText;
        if (string.IsNullOrEmpty(str))
        {
            return new Vector2[0];
        }
        string[] arr = str.Split(new char[] { ';' });
        // The result has one slot per semicolon part, including empty or malformed parts.
        Vector2[] res = new Vector2[arr.Length];
        int index = 0;
        foreach (string sub in arr)
        {
            string[] subArr = sub.Split(new char[] { ',' });
            // A part with fewer than two numbers keeps its default (0,0) slot, so "1,2;" gives
            // [(1,2), (0,0)]; a third number is ignored.
            if (subArr.Length >= 2)
            {
                int x = 0;
                // Coordinates parse as int, so "1.5,2" reads x as 0.
                int.TryParse(subArr[0], out x);
                int y = 0;
                int.TryParse(subArr[1], out y);
                res[index] = new Vector2(x, y);
            }
            // index advances even for skipped parts, which keeps each point at the same position
            // as its text.
            index++;
        }
        return res;
    }
}
