using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
using BelraVex;

/// <summary>
/// The dialogs' data tables, read from one XML asset: each child element of the root is a row,
/// named after its UIDataType and filled into the UIData class of that name like a DataMan
/// template. A row's key is its id (its position in the table when it has none); an optional
/// group attribute puts it in another table of the same type. A text field whose value is a key
/// of the localized uidata text table gets that text.
/// </summary>
public class UIDataMan
{
    private Dictionary<UIDataType, Dictionary<int, Dictionary<int, UIDataBase>>> mTables = new Dictionary<UIDataType, Dictionary<int, Dictionary<int, UIDataBase>>>();
    private StringsMap mTextMap = new StringsMap();

    public bool Init(string dataPath, string langRoot, string textName)
    {
        string textPath = UELanguage.Get().GetLocalizeFilePath(langRoot + textName);
        if (!mTextMap.LoadData(textPath))
        {
            return false;
        }
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(dataPath) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError("UIDataMan: no file " + dataPath);
            return false;
        }
        mTables.Clear();
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(asset.bytes));
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                if (elem != null)
                {
                    AddRow(elem);
                }
            }
        }
        catch (Exception e)
        {
            UELogMan.LogError("UIDataMan: load " + dataPath + " error: " + e.ToString());
            return false;
        }
        finally
        {
            BelraVexRoot.ResMgr.ReleaseAsset(dataPath, true);
        }
        return true;
    }

    private void AddRow(XmlElement elem)
    {
        UIDataType type = (UIDataType)Enum.Parse(typeof(UIDataType), elem.Name);
        UIDataBase row = (UIDataBase)Activator.CreateInstance(typeof(UIDataMan).Assembly.GetType("UIData" + elem.Name));
        DataMan.FillFields(row, elem);
        foreach (FieldInfo field in row.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            string key = field.FieldType == typeof(string) ? (string)field.GetValue(row) : null;
            string text = string.IsNullOrEmpty(key) ? null : mTextMap.GetString(key);
            if (text != null)
            {
                field.SetValue(row, text);
            }
        }
        int group = elem.HasAttribute("group") ? int.Parse(elem.GetAttribute("group")) : 0;
        Dictionary<int, Dictionary<int, UIDataBase>> groups;
        if (!mTables.TryGetValue(type, out groups))
        {
            groups = new Dictionary<int, Dictionary<int, UIDataBase>>();
            mTables[type] = groups;
        }
        Dictionary<int, UIDataBase> table;
        if (!groups.TryGetValue(group, out table))
        {
            table = new Dictionary<int, UIDataBase>();
            groups[group] = table;
        }
        if (!elem.HasAttribute("id"))
        {
            row.id = table.Count;
        }
        table[row.id] = row;
    }

    public Dictionary<int, UIDataBase> GetDataDic(UIDataType type, int group = 0)
    {
        Dictionary<int, Dictionary<int, UIDataBase>> groups;
        Dictionary<int, UIDataBase> table;
        if (mTables.TryGetValue(type, out groups) && groups.TryGetValue(group, out table))
        {
            return table;
        }
        return null;
    }
}
