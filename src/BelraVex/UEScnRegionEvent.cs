namespace BelraVex
{
    /// <summary>
    /// An event of a scene region, fired on entering, leaving or staying, as often as its trigger
    /// type allows.
    /// </summary>
    public class UEScnRegionEvent
    {
        public UEScnRegionEvent(REGION_EVENT_TYPE type)
        {
            EventType = type;
            EventTriggerType = REGION_EVENT_TRIGGER_TYPE.NO_LIMIT;
        }

        public REGION_EVENT_TYPE EventType { get; private set; }

        public uint EventID { get; set; }

        public REGION_EVENT_TRIGGER_TYPE EventTriggerType { get; set; }

        /// <summary>
        /// A new event of the class for type; null for an unknown type.
        /// </summary>
        public static UEScnRegionEvent CreateEvent(REGION_EVENT_TYPE type)
        {
            switch (type)
            {
                case REGION_EVENT_TYPE.EVENT_CHANGE_ENVIRONMENT:
                    return new UESREChangeEnvironment();
                case REGION_EVENT_TYPE.EVENT_CAMERA_LOOKAT:
                    return new UESRECameraLookAt();
                case REGION_EVENT_TYPE.EVENT_CAMERA_ANIMATION:
                    return new UESRECameraAnimation();
                case REGION_EVENT_TYPE.EVENT_DYNBUILDING_ELEMENT:
                    return new UESREDynamicBuildingEvent();
                case REGION_EVENT_TYPE.EVENT_PLAY_BACKMUSIC:
                    return new UESREPlayBackMusic();
                case REGION_EVENT_TYPE.EVENT_TELEPORT:
                    return new UESRETeleport();
            }
            return null;
        }

        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            EventID = fs.Reader.ReadUInt32();
            EventTriggerType = (REGION_EVENT_TRIGGER_TYPE)fs.Reader.ReadInt32();
            return true;
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            fs.Writer.Write(EventID);
            fs.Writer.Write((int)EventTriggerType);
            return true;
        }
    }
}
