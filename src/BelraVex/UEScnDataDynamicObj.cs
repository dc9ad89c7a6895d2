/*
 * Scene data for a dynamic object: two path strings, two keys, a position type, a transform
 * (position, direction, scale) and a global display flag. CloneData, Load and Save each handle the
 * same fields on top of the base class; Load and Save must keep the same field order. UnLoad also
 * removes the collision scene object registered under this entry's ID.
 */
using UnityEngine;

namespace BelraVex
{
    public class UEScnDataDynamicObj : UEScnData
    {
        public UEScnDataDynamicObj()
            : base(ScnDataType.SDT_DYNOBJ)
        {
        }

        public string DynPathName { get; set; }

        public string DynConvexPathName { get; set; }


        public bool GlobalDisplay { get; set; }

        public int ControlKey { get; set; }

        public int PositionType { get; set; }

        private float _Scale = 1f;
        public float Scale
        {
            get { return _Scale; }
            set { _Scale = value; }
        }

        public Vector3 Position { get; set; }

        public Vector3 Dir { get; set; }
   
        public uint ConvexKey { get; set; }

        public override void UnLoad()
        {
            base.UnLoad();

            // Removes the collision-type scene object that shares this entry's ID, alongside the
            // base unload.
            BelraVexRoot.Scene.RemoveScnObject(ScnObjType.SOT_COLLIDE, ID);
        }

        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);
            UEScnDataDynamicObj scn = data as UEScnDataDynamicObj;
            if (scn != null)
            {
                DynPathName = scn.DynPathName;
                DynConvexPathName = scn.DynConvexPathName;
                ControlKey = scn.ControlKey;
                Position = scn.Position;
                Dir = scn.Dir;
                PositionType = scn.PositionType;
                Scale = scn.Scale;
                ConvexKey = scn.ConvexKey;
                GlobalDisplay = scn.GlobalDisplay;
            }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version)) return false;
            // This version check happens after the base class has already read its part, so a
            // rejected file has still consumed the base fields.
            if (version > 2) return false;

            DynPathName = EditSLBinary.LoadString(fs);
            DynConvexPathName = EditSLBinary.LoadString(fs);
            ConvexKey = fs.Reader.ReadUInt32();
            ControlKey = fs.Reader.ReadInt32();
            Position = EditSLBinary.LoadVector3(fs);
            Dir = EditSLBinary.LoadVector3(fs);
            PositionType = fs.Reader.ReadInt32();
            Scale = fs.Reader.ReadSingle();
            // Only version 2 files store GlobalDisplay; older files leave the current value in
            // place.
            if (version >= 2)
            {
                GlobalDisplay = fs.Reader.ReadBoolean();
            }
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs)) return false;

            EditSLBinary.SaveString(fs, DynPathName);
            EditSLBinary.SaveString(fs, DynConvexPathName);
            fs.Writer.Write(ConvexKey);
            fs.Writer.Write(ControlKey);
            EditSLBinary.SaveVector3(fs, Position);
            EditSLBinary.SaveVector3(fs, Dir);
            fs.Writer.Write(PositionType);
            fs.Writer.Write(Scale);
            // GlobalDisplay is always written, so Save produces the version 2 layout.
            fs.Writer.Write(GlobalDisplay);
            return true;
        }
    }
}
