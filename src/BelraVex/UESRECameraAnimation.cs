/*
 * Stores the event's own fields after the base event's, in this order: the animation count, each
 * name, RelateObjID, then HideElsePlayer.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// Plays camera animations in order, relative to the object RelateObjID, optionally hiding
    /// the other players.
    /// </summary>
    public class UESRECameraAnimation : UEScnRegionEvent
    {
        public List<string> LstAnimation = new List<string>();
        public int RelateObjID;
        public bool HideElsePlayer;

        public UESRECameraAnimation()
            : base(REGION_EVENT_TYPE.EVENT_CAMERA_ANIMATION)
        {
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }
            // Cleared first so that loading into a reused event replaces the list instead of
            // adding to it.
            LstAnimation.Clear();
            // A count of zero or less reads no names.
            int count = fs.Reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                LstAnimation.Add(EditSLBinary.LoadString(fs));
            }
            RelateObjID = fs.Reader.ReadInt32();
            HideElsePlayer = fs.Reader.ReadBoolean();
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }
            // Load reads the count back first, so it must be written before the names.
            fs.Writer.Write(LstAnimation.Count);
            for (int i = 0; i < LstAnimation.Count; i++)
            {
                EditSLBinary.SaveString(fs, LstAnimation[i]);
            }
            fs.Writer.Write(RelateObjID);
            fs.Writer.Write(HideElsePlayer);
            return true;
        }
    }
}
