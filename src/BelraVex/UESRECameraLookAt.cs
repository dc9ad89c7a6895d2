/*
 * Stores the three targets after the base event fields, in this order: template id, position,
 * building name, then the seconds. Load reads them back by position in the same order.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Turns the camera for LookAtSecond seconds to an object by template id, a position or a dynamic building.
    /// </summary>
    public class UESRECameraLookAt : UEScnRegionEvent
    {
        public uint ObjTidToLook;
        public Vector3 PosToLook;
        public string DynBuildToLook;
        public float LookAtSecond;

        public UESRECameraLookAt()
            : base(REGION_EVENT_TYPE.EVENT_CAMERA_LOOKAT)
        {
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }
            // All three targets are read whichever one the event uses, so each record holds every
            // field.
            ObjTidToLook = fs.Reader.ReadUInt32();
            PosToLook = EditSLBinary.LoadVector3(fs);
            DynBuildToLook = EditSLBinary.LoadString(fs);
            LookAtSecond = fs.Reader.ReadSingle();
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }
            // Save must keep Load's order.
            fs.Writer.Write(ObjTidToLook);
            EditSLBinary.SaveVector3(fs, PosToLook);
            EditSLBinary.SaveString(fs, DynBuildToLook);
            fs.Writer.Write(LookAtSecond);
            return true;
        }
    }
}
