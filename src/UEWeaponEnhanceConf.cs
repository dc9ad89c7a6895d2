/*
 * Parses weapon enhancement visuals into a two-level map: character id, then enhance level,
 * leading to a setting with optional left and right weapon effects. ParseData walks the root,
 * character, level and weapon elements, and GetEhance turns each weapon element into shader and
 * tint values. The two getters read the finished map.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;
public class UEWeaponEnhanceConf : UEXmlConfigBase
{
    /// <summary>
    /// Either weapon stays null when its level element has no leftweapon or rightweapon child.
    /// </summary>
    public class WeaponEnhanceSetting
    {
        public int lv;
        public SingleWeaponEhance LeftWeapon;
        public SingleWeaponEhance RightWeapon;
    }
    
    public class SingleWeaponEhance
    {
        public string uiShowName;
        public int lv;
        public string effectTex;
        public Color weaponTintColor;
        
        public Vector2 tilling1;
        public Vector2 offset1;
        
        public string distortTex;
        public Vector2 tilling2;
        public Vector2 offset2;
        
        public Color tintColor;        
        public float heatTime;
        public float strengthX;
        public float strengthY;        
        public float speedX;
        public float speedY;        

        public string bindEffectName;
    }

    /// <summary>
    /// The outer key is the id value of each character element, which the getters take as prof; the
    /// inner key is the level.
    /// </summary>
    public Dictionary<int, Dictionary<int, WeaponEnhanceSetting>> data = new Dictionary<int, Dictionary<int, WeaponEnhanceSetting>>();
    protected override void ParseData(XmlDocument document)
    {
        // The map is cleared first, so a second parse replaces the data rather than merging with
        // it.
        data.Clear();
        // The root element name is lowercase here, unlike the Root used by the other configs.
        XmlElement root = document["root"];
        foreach(XmlElement character in root)
        {
            int characterID = UEXmlTools.GetInt(character, "id");
            Dictionary<int, WeaponEnhanceSetting> enhanceSet = new Dictionary<int, WeaponEnhanceSetting>();
           
            foreach(XmlElement item in character)
            {
                WeaponEnhanceSetting weaponSet = new WeaponEnhanceSetting();
                weaponSet.lv = UEXmlTools.GetInt(item, "lv");


                foreach(XmlElement weaponElement in item)
                {
                    // Children with any other name are ignored; if a side repeats, the last
                    // element for that side wins.
                    if (weaponElement.Name == "leftweapon")
                    {
                        weaponSet.LeftWeapon = GetEhance(weaponElement,weaponSet.lv);
                    }
                    else if (weaponElement.Name == "rightweapon")
                    {
                        weaponSet.RightWeapon = GetEhance(weaponElement,weaponSet.lv);
                    }
                }
             
                // Dictionary.Add throws on a repeated level or character id; LoadData catches the
                // exception and reports the whole file as failed.
                enhanceSet.Add(weaponSet.lv, weaponSet);
            }
            data.Add(characterID, enhanceSet);
        }
    }


    private SingleWeaponEhance GetEhance(XmlElement element,int lv)
    {
        SingleWeaponEhance result = new SingleWeaponEhance();
        result.lv = lv;
        // Level 3 gives the text key ENHANCE_LEVEL_3, so every weapon at the same level shares one
        // display name.
        string stringID = string.Format("ENHANCE_LEVEL_{0}",result.lv);
        result.uiShowName = UEXmlConfigMan.GetInstance().GetConfigText(stringID);
        result.effectTex = UEXmlTools.GetStr(element, "effectTex",false);
        if(element.HasAttribute("weaponTintColor"))
        {
            string weaponTintColorStr = UEXmlTools.GetStr(element, "weaponTintColor",false);
            // Expects exactly three comma-separated components: "1,0.5,0" gives red 1, green 0.5,
            // blue 0 and alpha 1. Any other count is logged and falls back to black.
            string[] colorSub = weaponTintColorStr.Split(',');
            if (colorSub.Length != 3)
            {
                UELogMan.LogError("weapon enhance xml, weaponTinColor error!");
                result.weaponTintColor = Color.black;
            }
            else
            {
                // float.Parse uses the invariant culture and throws on bad input, which fails the
                // whole config load.
                result.weaponTintColor = new Color(float.Parse(colorSub[0], CultureInfo.InvariantCulture), float.Parse(colorSub[1], CultureInfo.InvariantCulture), float.Parse(colorSub[2], CultureInfo.InvariantCulture), 1.0f);
            }
        }
        else
        {
            // Black is also used when the attribute is absent.
            result.weaponTintColor = Color.black;
        }

        // X and Y values are paired into vectors; tiling is read with GetInt, while offsets are
        // read with GetFloat.
        result.tilling1 = new Vector2(UEXmlTools.GetInt(element, "tillingX1",false), UEXmlTools.GetInt(element, "tillingY1",false));
        result.offset1 = new Vector2(UEXmlTools.GetFloat(element, "offsetX1",false), UEXmlTools.GetFloat(element, "offsetY1",false));
        
        result.distortTex = UEXmlTools.GetStr(element, "distortTexture",false);
        
        result.tilling2 = new Vector2(UEXmlTools.GetInt(element, "tillingX2",false), UEXmlTools.GetInt(element, "tillingY2",false));
        result.offset2 = new Vector2(UEXmlTools.GetFloat(element, "offsetX2",false), UEXmlTools.GetFloat(element, "offsetY2",false));
        // Unlike weaponTintColor, this color takes all four channels, alpha included, from
        // separate values.
        result.tintColor = new Color(UEXmlTools.GetFloat(element, "tintColorR",false),UEXmlTools.GetFloat(element, "tintColorG",false),UEXmlTools.GetFloat(element, "tintColorB",false),UEXmlTools.GetFloat(element, "tintColorA",false));

        result.heatTime = UEXmlTools.GetFloat(element, "heatTime",false);
        result.strengthX = UEXmlTools.GetFloat(element, "strengthX",false);
        result.strengthY = UEXmlTools.GetFloat(element, "strengthY",false);
        // The speed fields come from values named scrollSpeedX and scrollSpeedY.
        result.speedX = UEXmlTools.GetFloat(element, "scrollSpeedX",false);
        result.speedY = UEXmlTools.GetFloat(element, "scrollSpeedY",false);

        result.bindEffectName = UEXmlTools.GetStr(element, "bindEffectName",false);

        return result;
    }

    public WeaponEnhanceSetting GetSettingByProfAndLv(int prof, int lv)
    {
        Dictionary<int, WeaponEnhanceSetting> enhanceSets = null;
        // Returns null when either the character or the level is unknown.
        if(data.TryGetValue(prof,out enhanceSets))
        {
            WeaponEnhanceSetting ehanceSet = null;
            if(enhanceSets.TryGetValue(lv,out ehanceSet))
            {
                return ehanceSet;
            }
        }

        return null;
    }

    public List<WeaponEnhanceSetting> GetProfEnhanceSettings(int prof)
    {
        Dictionary<int, WeaponEnhanceSetting> enhanceSets = null;
        data.TryGetValue(prof, out enhanceSets);
        // An unknown prof gives null, not an empty list.
        if(null == enhanceSets)
        {
            return null;
        }

        // Builds a new list over the level settings, so callers may change the list without
        // touching the map, though the setting objects are shared. The list order follows the
        // dictionary's enumeration order.
        List<WeaponEnhanceSetting> result = new List<WeaponEnhanceSetting>(enhanceSets.Values);
        return result;
    }
}
