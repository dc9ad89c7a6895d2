/*
 * Loads client quality presets. Each Setting element under the SystemSettingList root becomes a
 * DetailSetting stored by level and read later through GetDetailSetting. A LowLevelSetting element
 * fills the one shared mLowLevelSetting. After the loop, the first ConstTextureList and EffectList
 * found in the tree fill two static path lists on DetailSetting that every level shares. Integer
 * flags count as true only when the value is exactly 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

//!< 配置详情
public class DetailSetting
{
    /// <summary>
    /// Read from the effect value; the level itself is only the dictionary key and is not stored on
    /// the setting.
    /// </summary>
    public int EffectLevel
    {
        get;
        set;
    }

    public int ShadowLevel
    {
        get;
        set;
    }

    public int PlayerMaxShowNum
    {
        get;
        set;
    }

    public int NPCMaxShowNum
    {
        get;
        set;
    }

    public float MatterViewRadius
    {
        get;
        set;
    }

    public float GrassViewRadius
    {
        get;
        set;
    }

    public float NameShowRadius
    {
        get;
        set;
    }

    public int NpcNameMaxNum
    {
        get;
        set;
    }

    /// <summary>
    /// One limit per comma-separated entry of chatMsgMaxNum; empty when that value is missing or
    /// empty.
    /// </summary>
    public int[] ChatMsgMaxNums
    {
        get;
        set;
    }

    public bool IsLoadUITexture
    {
        get;
        set;
    }

    public bool[] IsLoadUIModels
    {
        get;
        set;
    }

    public bool IsCacheDemoPlayer
    {
        get;
        set;
    }

    public bool[] IsLoadEffects
    {
        get;
        set;
    }
    public bool IsMusicOn
    {
        get;
        set;
    }
    public bool IsSoundOn
    {
        get;
        set;
    }
    /// <summary>
    /// Static, so it is shared by all DetailSetting instances and replaced as a whole on each
    /// parse, whatever level is in use.
    /// </summary>
    public static List<string> ConstTextures
    {
        get;
        set;
    }
    public static List<string> EffectList
    {
        get;
        set;
    }

    public float HomeLandObjViewRadius
    {
        get;
        set;
    }
}

/// <summary>
/// Holds the values of a LowLevelSetting element; ParseData writes into one instance rather than
/// replacing it.
/// </summary>
public class LowLevelSetting
{
    public int maxShowEffectPlayerNum;
    public int maxShowSubObjPlayerNum;
    public int playerEffectCheckPeriod;
}

public class UESystemSettingConfig : UEXmlConfigBase
{
    private Dictionary<int, DetailSetting> mDictSettings = new Dictionary<int,DetailSetting>();
    /// <summary>
    /// Not reset between parses, so its fields keep earlier values when the document has no
    /// LowLevelSetting, and with several such elements the last one wins.
    /// </summary>
    public LowLevelSetting mLowLevelSetting = new LowLevelSetting();

    public UESystemSettingConfig() 
        : base()
    {
    }

    /// <summary>
    /// Returns null for a level that no Setting element defined.
    /// </summary>
    public DetailSetting GetDetailSetting(int level)
    {
        DetailSetting setting = null;
        mDictSettings.TryGetValue(level, out setting);
        return setting;
    }

    protected override void ParseData(XmlDocument document)
    {
        mDictSettings.Clear();

        XmlElement rootElement = document["SystemSettingList"];
        // Children are matched by exact element name, and other names are not read.
        foreach (XmlElement element in rootElement)
        {
            if (element.Name.Equals("Setting"))
            {
                int level = UEXmlTools.GetInt(element, "level", true);
                DetailSetting setting = new DetailSetting();
                setting.EffectLevel = UEXmlTools.GetInt(element, "effect", true);
                setting.ShadowLevel = UEXmlTools.GetInt(element, "shadow", true);
                setting.PlayerMaxShowNum = UEXmlTools.GetInt(element, "playernum", true);
                setting.NPCMaxShowNum = UEXmlTools.GetInt(element, "npcnum", true);
                setting.MatterViewRadius = UEXmlTools.GetFloat(element, "matterradius", true);
                setting.GrassViewRadius = UEXmlTools.GetFloat(element, "grassradius", true);
                setting.NameShowRadius = UEXmlTools.GetFloat(element, "nameradius", true);
                setting.NpcNameMaxNum = UEXmlTools.GetInt(element, "npcnamemax", true);
                setting.HomeLandObjViewRadius = UEXmlTools.GetFloat(element, "homeObjradius", true);

                //解析最大聊天泡泡数
                string chatMsgMaxNumStr = UEXmlTools.GetStr(element, "chatMsgMaxNum", true);
                // The empty array is the result for a missing value. For example, "10,20,x" splits
                // into three parts: 10 and 20 are stored, and the failed "x" leaves 0 in its slot,
                // giving [10, 20, 0].
                setting.ChatMsgMaxNums = new int[0];
                if (!string.IsNullOrEmpty(chatMsgMaxNumStr))
                {
                    string[] chatMsgMaxNumStrs = chatMsgMaxNumStr.Split(',');
                    if (chatMsgMaxNumStrs != null && chatMsgMaxNumStrs.Length > 0)
                    {
                        setting.ChatMsgMaxNums = new int[chatMsgMaxNumStrs.Length];
                        for ( int i = 0 ; i < chatMsgMaxNumStrs.Length; i++ )
                        {
                            int chatMsgMaxNum;
                            if (int.TryParse(chatMsgMaxNumStrs[i], out chatMsgMaxNum))
                            {
                                setting.ChatMsgMaxNums[i] = chatMsgMaxNum;
                            }
                        }
                    }
                }

                // Only an exact 1 gives true; 0, 2 or any other number gives false.
                setting.IsLoadUITexture = (1 == UEXmlTools.GetInt(element, "isLoadUITexture", true));
                setting.IsCacheDemoPlayer = (1 == UEXmlTools.GetInt(element, "isCacheDemoPlayer", true));

                //解析是否缓存ModelUI
                string isLoadUIModelsStr = UEXmlTools.GetStr(element, "isLoadUIModels", true);
                setting.IsLoadUIModels = new bool[0];
                if (!string.IsNullOrEmpty(isLoadUIModelsStr)) 
                {
                    string[] isLoadUIModels = isLoadUIModelsStr.Split(',');
                    if (isLoadUIModels != null && isLoadUIModels.Length > 0)
                    {
                        // "1,0,1" gives [true, false, true], and a part that is not an integer
                        // leaves false in its slot.
                        setting.IsLoadUIModels = new bool[isLoadUIModels.Length];
                        for (int i = 0; i < isLoadUIModels.Length; i++)
                        {
                            int isLoadUIModel;
                            if (int.TryParse(isLoadUIModels[i], out isLoadUIModel))
                            {
                                setting.IsLoadUIModels[i] = (isLoadUIModel == 1);
                            }
                        }
                    }
                }

                string isLoadEffectsStr = UEXmlTools.GetStr(element, "isLoadEffects", true);
                // No empty-array default is set for IsLoadEffects, so it stays null when
                // isLoadEffects is missing or empty, unlike the two arrays above.
                if (!string.IsNullOrEmpty(isLoadEffectsStr))
                {
                    string[] isLoadEffects = isLoadEffectsStr.Split(',');
                    if (isLoadEffects != null && isLoadEffects.Length > 0)
                    {
                        setting.IsLoadEffects = new bool[isLoadEffects.Length];
                        for (int i = 0; i < isLoadEffects.Length; i++)
                        {
                            int isLoadEffect;
                            if (int.TryParse(isLoadEffects[i], out isLoadEffect))
                            {
                                setting.IsLoadEffects[i] = (isLoadEffect == 1);
                            }
                        }
                    }
                }

                setting.IsMusicOn = (1 == UEXmlTools.GetInt(element, "isMusicOn", true));
                setting.IsSoundOn = (1 == UEXmlTools.GetInt(element, "isSoundOn", true));

                // A repeated level makes Dictionary.Add throw ArgumentException.
                mDictSettings.Add(level, setting);
            }
            else if (element.Name.Equals("LowLevelSetting"))
            {
                mLowLevelSetting.maxShowEffectPlayerNum = UEXmlTools.GetInt(element, "maxShowEffectPlayerNum", true);
                mLowLevelSetting.maxShowSubObjPlayerNum = UEXmlTools.GetInt(element, "maxShowSubObjPlayerNum", true);
                mLowLevelSetting.playerEffectCheckPeriod = UEXmlTools.GetInt(element, "playerEffectCheckPeriod", true);
            }
        }

        //!< ConstTextures List
        DetailSetting.ConstTextures = new List<string>();
        // The static list was just replaced with a new one, so it ends up empty when no
        // ConstTextureList exists. GetElementsByTagName searches every depth under the root, only
        // the first match is read, and each of its child elements gives one texturePath.
        XmlNodeList nodeTextureList = rootElement.GetElementsByTagName("ConstTextureList");
        if (nodeTextureList != null && nodeTextureList.Count > 0)
        {
            XmlNode ndTextureList = nodeTextureList[0] as XmlNode;
            foreach (XmlElement element in ndTextureList)
            {
                string ConstTexture = UEXmlTools.GetStr(element, "texturePath", true);
                if (!string.IsNullOrEmpty(ConstTexture))
                {
                    // Empty paths are skipped, and every backslash becomes '&', so a path such as
                    // a\b\c is stored as a&b&c.
                    DetailSetting.ConstTextures.Add(ConstTexture.Replace('\\', '&'));
                }
            }
        }
        //!< Effect List
        DetailSetting.EffectList = new List<string>();
        // Same steps as the texture list, reading effectPath from the first EffectList; the list
        // was already replaced, so it is empty when no EffectList exists.
        nodeTextureList = rootElement.GetElementsByTagName("EffectList");
        if (nodeTextureList != null && nodeTextureList.Count > 0)
        {
            XmlNode ndTextureList = nodeTextureList[0] as XmlNode;
            foreach (XmlElement element in ndTextureList)
            {
                string ConstTexture = UEXmlTools.GetStr(element, "effectPath", true);
                if (!string.IsNullOrEmpty(ConstTexture))
                {
                    DetailSetting.EffectList.Add(ConstTexture.Replace('\\', '&'));
                }
            }
        }

    }
}
