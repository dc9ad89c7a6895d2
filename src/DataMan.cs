/*
 * LoadData parses the asset and passes each child element of the root to LoadElement. That method
 * either stores text in one of four id tables, or builds a template by reflection, fills it with
 * FillFields and files it with its DATA_TYPE under its id space. mTemplates and mTypes are
 * parallel: a space and id are always written to both together, so GetData can read the type once
 * the template is found. GetData and the text lookups answer a missing id with null, DT_INVALID or
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
using BelraVex;

/// <summary>
/// Holds the game's templates, keyed by id in their id space, and the path and text tables that
/// the templates refer to by id. All of it is read from one XML asset, root&amp;elements: each
/// child element is a template named after its class (attributes are fields, child elements are
/// nested fields), or a Path, Text, SkillText or TalkText entry.
/// </summary>
public class DataMan
{
    /// <summary>
    /// This is appended to root with no separator, so root must end with one where needed: "data/"
    /// gives "data/&amp;elements".
    /// </summary>
    public const string ELEMENTS_FILE = "&elements";

    public int version;
    public int dataVersion;

    /// <summary>
    /// Indexed by ID_SPACE values, which must be 0 to 2 for LoadElement's store to succeed.
    /// </summary>
    private Dictionary<uint, DATA_BASE>[] mTemplates = new Dictionary<uint, DATA_BASE>[3];
    private Dictionary<uint, DATA_TYPE>[] mTypes = new Dictionary<uint, DATA_TYPE>[3];
    private Dictionary<uint, string> mPaths = new Dictionary<uint, string>();
    private Dictionary<uint, string> mTexts = new Dictionary<uint, string>();
    private Dictionary<uint, string> mSkillTexts = new Dictionary<uint, string>();
    private Dictionary<uint, string> mTalkTexts = new Dictionary<uint, string>();

    public DataMan()
    {
        for (int i = 0; i < mTemplates.Length; i++)
        {
            mTemplates[i] = new Dictionary<uint, DATA_BASE>();
            mTypes[i] = new Dictionary<uint, DATA_TYPE>();
        }
    }

    /// <summary>
    /// Nothing is cleared first, so a second call merges, and later entries replace those with the
    /// same id.
    /// </summary>
    public bool LoadData(string root)
    {
        string path = root + ELEMENTS_FILE;
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError("DataMan: no data file " + path);
            return false;
        }
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(asset.bytes));
            XmlElement rootElem = doc.DocumentElement;
            // A missing attribute reads as an empty string, which int.Parse rejects; the exception
            // makes LoadData return false.
            version = int.Parse(rootElem.GetAttribute("version"));
            dataVersion = int.Parse(rootElem.GetAttribute("dataVersion"));
            foreach (XmlNode node in rootElem.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                if (elem != null)
                {
                    // An exception in one element stops the loop; elements stored before it stay.
                    LoadElement(elem);
                }
            }
        }
        catch (Exception e)
        {
            UELogMan.LogError("DataMan: load " + path + " error: " + e.ToString());
            return false;
        }
        finally
        {
            BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        }
        return true;
    }

    private void LoadElement(XmlElement elem)
    {
        string name = elem.Name;
        switch (name)
        {
            // Text tables keep the last entry for a repeated id.
            case "Path": mPaths[ParseId(elem)] = elem.InnerText; return;
            case "Text": mTexts[ParseId(elem)] = elem.InnerText; return;
            case "SkillText": mSkillTexts[ParseId(elem)] = elem.InnerText; return;
            case "TalkText": mTalkTexts[ParseId(elem)] = elem.InnerText; return;
        }

        // Every template element needs a DT_ member of its own name; CASTING_EQUIP_CONFIG needs
        // DT_CASTING_EQUIP_CONFIG, or Enum.Parse throws and the load fails.
        DATA_TYPE type = (DATA_TYPE)Enum.Parse(typeof(DATA_TYPE), "DT_" + name);
        // TALK_PROC goes to the talk space and names ending in _ESSENCE to the essence space. All
        // others, such as CASTING_EQUIP_CONFIG, go to the config space.
        uint space = name == "TALK_PROC" ? ID_SPACE.ID_SPACE_TALK : (name.EndsWith("_ESSENCE") ? ID_SPACE.ID_SPACE_ESSENCE : ID_SPACE.ID_SPACE_CONFIG);
        // A kind that the code tells apart only by its DATA_TYPE has no class of its own and is
        // kept as its base.
        Type cls = typeof(DataMan).Assembly.GetType(name);
        if (cls == null)
        {
            cls = typeof(DataMan).Assembly.GetType("UEngine." + name);
        }
        if (cls == null)
        {
            cls = space == ID_SPACE.ID_SPACE_ESSENCE ? typeof(DATA_ESSENCE) : typeof(DATA_BASE);
        }
        // The class must derive from DATA_BASE and have a public parameterless constructor.
        DATA_BASE data = (DATA_BASE)Activator.CreateInstance(cls);
        FillFields(data, elem);
        // The key is the id that FillFields read; an element without an id attribute is stored
        // under 0.
        mTemplates[space][data.id] = data;
        mTypes[space][data.id] = type;
    }

    private static uint ParseId(XmlElement elem)
    {
        return uint.Parse(elem.GetAttribute("id"));
    }

    /// <summary>
    /// Sets each public field of obj from the attribute of the same name (arrays of simple values
    /// are comma separated) or from the child elements of that name (one per array entry). A
    /// field that the element leaves out gets an empty array or a default object, so readers can
    /// take Length or members without a null check.
    /// </summary>
    public static void FillFields(object obj, XmlElement elem)
    {
        // Only public instance fields are set; properties and non-public fields are skipped. An
        // attribute wins over child elements of the same name.
        foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type ft = field.FieldType;
            if (elem != null && elem.HasAttribute(field.Name))
            {
                string text = elem.GetAttribute(field.Name);
                if (ft.IsArray)
                {
                    // "1, 2,3" gives three entries after Trim; an empty attribute gives an empty
                    // array.
                    string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
                    Array arr = Array.CreateInstance(ft.GetElementType(), parts.Length);
                    for (int i = 0; i < parts.Length; i++)
                    {
                        arr.SetValue(ParseValue(ft.GetElementType(), parts[i].Trim()), i);
                    }
                    field.SetValue(obj, arr);
                }
                else
                {
                    field.SetValue(obj, ParseValue(ft, text));
                }
                continue;
            }

            List<XmlElement> children = new List<XmlElement>();
            if (elem != null)
            {
                foreach (XmlNode child in elem.ChildNodes)
                {
                    if (child is XmlElement && child.Name == field.Name)
                    {
                        children.Add((XmlElement)child);
                    }
                }
            }
            // With no attribute, an array field always gets a new array, one entry per matching
            // child in document order, empty when none match, replacing any initial value.
            if (ft.IsArray)
            {
                Type et = ft.GetElementType();
                Array arr = Array.CreateInstance(et, children.Count);
                for (int i = 0; i < children.Count; i++)
                {
                    // Simple entries parse the child's inner text; other entries are built and
                    // filled recursively.
                    object item = IsSimple(et) ? ParseValue(et, children[i].InnerText) : Activator.CreateInstance(et);
                    if (!IsSimple(et))
                    {
                        FillFields(item, children[i]);
                    }
                    arr.SetValue(item, i);
                }
                field.SetValue(obj, arr);
            }
            else if (!IsSimple(ft) && (ft.IsValueType || ft.GetConstructor(Type.EmptyTypes) != null))
            {
                object item = field.GetValue(obj);
                if (item == null)
                {
                    item = Activator.CreateInstance(ft);
                }
                FillFields(item, children.Count > 0 ? children[0] : null);
                field.SetValue(obj, item);
            }
        }
    }

    private static bool IsSimple(Type t)
    {
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
    }

    private static object ParseValue(Type t, string text)
    {
        if (t == typeof(string))
        {
            return text;
        }
        if (t.IsEnum)
        {
            // Enum.Parse takes a member name or its number and is case-sensitive.
            return Enum.Parse(t, text);
        }
        if (t == typeof(bool))
        {
            // Only "1", or "true" in any case, is true; "yes" and "0" give false.
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }
        // Invariant culture makes "1.5" parse the same on every locale.
        return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
    }

    public DATA_BASE GetData(uint id, uint idSpace, out DATA_TYPE type)
    {
        DATA_BASE data = null;
        type = DATA_TYPE.DT_INVALID;
        if (idSpace < mTemplates.Length && mTemplates[idSpace].TryGetValue(id, out data))
        {
            type = mTypes[idSpace][id];
        }
        return data;
    }

    /// <summary>
    /// idSpace must be 0 to 2 here; the list follows dictionary enumeration order.
    /// </summary>
    public List<DATA_BASE> GetDataByType(uint idSpace, DATA_TYPE type)
    {
        List<DATA_BASE> list = new List<DATA_BASE>();
        foreach (KeyValuePair<uint, DATA_TYPE> pair in mTypes[idSpace])
        {
            if (pair.Value == type)
            {
                list.Add(mTemplates[idSpace][pair.Key]);
            }
        }
        return list;
    }

    public DATA_TYPE GetDataType(uint id, uint idSpace)
    {
        DATA_TYPE type;
        GetData(id, idSpace, out type);
        return type;
    }

    /// <summary>
    /// Takes the space before the id, the reverse of GetData.
    /// </summary>
    public string GetNameByID(uint idSpace, uint id)
    {
        DATA_TYPE type;
        DATA_BASE data = GetData(id, idSpace, out type);
        return data == null ? string.Empty : data.name;
    }

    public string GetPathByID(uint id)
    {
        return GetTableText(mPaths, id);
    }

    public string GetTextByID(uint id)
    {
        return GetTableText(mTexts, id);
    }

    public string GetSkillTextByID(uint id)
    {
        return GetTableText(mSkillTexts, id);
    }

    public string GetTalkTextByID(uint id)
    {
        return GetTableText(mTalkTexts, id);
    }

    private static string GetTableText(Dictionary<uint, string> table, uint id)
    {
        string text;
        return table.TryGetValue(id, out text) ? text : string.Empty;
    }
}
