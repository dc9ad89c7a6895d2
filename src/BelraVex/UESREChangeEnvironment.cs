/*
 * Stores every field after the base event's, whether ChangeToDefault or ChangeBloomParam is set or
 * not. Apart from the three texture strings, each record therefore has a fixed size. Load reads
 * the fields back by position in Save's order, so a new field must go in at the same place in both
 * methods.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Changes the sky, fog, weather and bloom, or goes back to the scene's own (ChangeToDefault), over TransSecond seconds.
    /// </summary>
    public class UESREChangeEnvironment : UEScnRegionEvent
    {
        public bool ChangeToDefault;
        public float TransSecond;
        public string SkyCapTex;
        public string SkyFrontTex;
        public string SkyBackTex;
        public Color FogColor;
        public float FogStartDistance;
        public float FogEndDistance;
        public bool isRaining;
        public bool isThundering;
        public bool isSnowing;
        public bool isBigSnow;
        public bool ChangeBloomParam;
        public int BloomIteration;
        public float BloomBlurSpread;
        public float BloomIntensity;
        public float BloomThreshhold;
        public Color BloomColor;

        public UESREChangeEnvironment()
            : base(REGION_EVENT_TYPE.EVENT_CHANGE_ENVIRONMENT)
        {
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }
            // The fields that follow are read even when ChangeToDefault is set.
            ChangeToDefault = fs.Reader.ReadBoolean();
            TransSecond = fs.Reader.ReadSingle();
            SkyCapTex = EditSLBinary.LoadString(fs);
            SkyFrontTex = EditSLBinary.LoadString(fs);
            SkyBackTex = EditSLBinary.LoadString(fs);
            // Each color is four singles; C# evaluates the arguments left to right, so the reads
            // fill r, g, b and a in the order Save writes them.
            FogColor = new Color(fs.Reader.ReadSingle(), fs.Reader.ReadSingle(), fs.Reader.ReadSingle(), fs.Reader.ReadSingle());
            FogStartDistance = fs.Reader.ReadSingle();
            FogEndDistance = fs.Reader.ReadSingle();
            isRaining = fs.Reader.ReadBoolean();
            isThundering = fs.Reader.ReadBoolean();
            isSnowing = fs.Reader.ReadBoolean();
            isBigSnow = fs.Reader.ReadBoolean();
            // The bloom values after this flag are stored whatever its value.
            ChangeBloomParam = fs.Reader.ReadBoolean();
            BloomIteration = fs.Reader.ReadInt32();
            BloomBlurSpread = fs.Reader.ReadSingle();
            BloomIntensity = fs.Reader.ReadSingle();
            BloomThreshhold = fs.Reader.ReadSingle();
            // Same four-single layout as the fog color.
            BloomColor = new Color(fs.Reader.ReadSingle(), fs.Reader.ReadSingle(), fs.Reader.ReadSingle(), fs.Reader.ReadSingle());
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }
            // Must mirror Load one for one. Reordering or dropping a write shifts every later
            // field when the record is read back.
            fs.Writer.Write(ChangeToDefault);
            fs.Writer.Write(TransSecond);
            EditSLBinary.SaveString(fs, SkyCapTex);
            EditSLBinary.SaveString(fs, SkyFrontTex);
            EditSLBinary.SaveString(fs, SkyBackTex);
            // The components are written in r, g, b, a order to match the Color constructor in
            // Load.
            fs.Writer.Write(FogColor.r);
            fs.Writer.Write(FogColor.g);
            fs.Writer.Write(FogColor.b);
            fs.Writer.Write(FogColor.a);
            fs.Writer.Write(FogStartDistance);
            fs.Writer.Write(FogEndDistance);
            fs.Writer.Write(isRaining);
            fs.Writer.Write(isThundering);
            fs.Writer.Write(isSnowing);
            fs.Writer.Write(isBigSnow);
            fs.Writer.Write(ChangeBloomParam);
            fs.Writer.Write(BloomIteration);
            fs.Writer.Write(BloomBlurSpread);
            fs.Writer.Write(BloomIntensity);
            fs.Writer.Write(BloomThreshhold);
            // Same component order as the bloom color read in Load.
            fs.Writer.Write(BloomColor.r);
            fs.Writer.Write(BloomColor.g);
            fs.Writer.Write(BloomColor.b);
            fs.Writer.Write(BloomColor.a);
            return true;
        }
    }
}
