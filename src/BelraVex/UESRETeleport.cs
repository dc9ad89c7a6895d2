/*
 * Holds a teleport region event: a teleport type and a home index, each an int32 written after the
 * base event's fields. Load and Save keep that order, and both return false when the base part
 * fails.
 */
namespace BelraVex
{
    /// <summary>
    /// Teleports the host, to a home by HomeIndex (below 0: choose one) for TELEPORTTYPE_HOME.
    /// </summary>
    public class UESRETeleport : UEScnRegionEvent
    {
        public TELEPORTTYPE TeleportType;
        public int HomeIndex;

        public UESRETeleport()
            : base(REGION_EVENT_TYPE.EVENT_TELEPORT)
        {
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }
            TeleportType = (TELEPORTTYPE)fs.Reader.ReadInt32();
            HomeIndex = fs.Reader.ReadInt32();
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }
            fs.Writer.Write((int)TeleportType);
            fs.Writer.Write(HomeIndex);
            return true;
        }
    }
}
