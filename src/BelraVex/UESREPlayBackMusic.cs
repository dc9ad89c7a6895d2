/*
 * Holds a music-change region event: a track name, a flag for returning to the scene's default
 * music, and a cross-fade time. Load and Save handle them, in that order, after the base event's
 * fields.
 */
namespace BelraVex
{
    /// <summary>
    /// Changes the background music, or goes back to the scene's own, cross-fading over TransSecond seconds.
    /// </summary>
    public class UESREPlayBackMusic : UEScnRegionEvent
    {
        public string BackMusicName;
        public bool ChangeToDefault;
        public float TransSecond;

        public UESREPlayBackMusic()
            : base(REGION_EVENT_TYPE.EVENT_PLAY_BACKMUSIC)
        {
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }
            BackMusicName = EditSLBinary.LoadString(fs);
            // Read between the name and the time, in the same position Save writes it.
            ChangeToDefault = fs.Reader.ReadBoolean();
            TransSecond = fs.Reader.ReadSingle();
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            // If the base part fails, false is returned and nothing of this event is written.
            if (!base.Save(fs))
            {
                return false;
            }
            EditSLBinary.SaveString(fs, BackMusicName);
            fs.Writer.Write(ChangeToDefault);
            fs.Writer.Write(TransSecond);
            return true;
        }
    }
}
