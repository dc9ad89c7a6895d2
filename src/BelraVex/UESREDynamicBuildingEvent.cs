/*
 * Holds one region event aimed at a dynamic building, which is picked by name. Besides the name
 * and event type it carries the dissolve colour, texture, type and time, a fade time and an
 * animation name. Load and Save handle these after the base event's own fields, and both must keep
 * the same field order.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Dissolves, fades or animates a dynamic building of the scene.
    /// </summary>
    public class UESREDynamicBuildingEvent : UEScnRegionEvent
    {
        public string DynBuildingName;
        public DYNAMIC_BUILDING_EVENT_TYPE DynEventType;
        public Color DissolveColor;
        public string DissolveTexPathName;
        public DissolveType DissolveType;
        public float DissolveTime;
        public float FadeTime;
        public string AnimationName;

        public UESREDynamicBuildingEvent()
            : base(REGION_EVENT_TYPE.EVENT_DYNBUILDING_ELEMENT)
        {
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            // The base fields come first in the stream. If they fail, this method returns false
            // without reading any of its own fields.
            if (!base.Load(fs, version))
            {
                return false;
            }
            DynBuildingName = EditSLBinary.LoadString(fs);
            // Stored as an int32 and cast back, which matches the int cast in Save.
            DynEventType = (DYNAMIC_BUILDING_EVENT_TYPE)fs.Reader.ReadInt32();
            // C# evaluates arguments left to right, so the four singles are read in r, g, b, a
            // order, the same order Save writes them.
            DissolveColor = new Color(fs.Reader.ReadSingle(), fs.Reader.ReadSingle(), fs.Reader.ReadSingle(), fs.Reader.ReadSingle());
            DissolveTexPathName = EditSLBinary.LoadString(fs);
            DissolveType = (DissolveType)fs.Reader.ReadInt32();
            DissolveTime = fs.Reader.ReadSingle();
            FadeTime = fs.Reader.ReadSingle();
            AnimationName = EditSLBinary.LoadString(fs);
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }
            EditSLBinary.SaveString(fs, DynBuildingName);
            // The field order here must match Load exactly: name, type, four colour floats,
            // texture, dissolve type, the two times, then the animation name.
            fs.Writer.Write((int)DynEventType);
            fs.Writer.Write(DissolveColor.r);
            fs.Writer.Write(DissolveColor.g);
            fs.Writer.Write(DissolveColor.b);
            fs.Writer.Write(DissolveColor.a);
            EditSLBinary.SaveString(fs, DissolveTexPathName);
            fs.Writer.Write((int)DissolveType);
            fs.Writer.Write(DissolveTime);
            fs.Writer.Write(FadeTime);
            EditSLBinary.SaveString(fs, AnimationName);
            return true;
        }
    }
}
