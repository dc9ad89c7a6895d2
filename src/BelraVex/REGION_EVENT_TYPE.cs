namespace BelraVex
{
    /// <summary>
    /// Kinds of events a scene region fires.
    /// </summary>
    public enum REGION_EVENT_TYPE
    {
        EVENT_CHANGE_ENVIRONMENT,
        EVENT_CAMERA_LOOKAT,
        EVENT_CAMERA_ANIMATION,
        EVENT_DYNBUILDING_ELEMENT,
        EVENT_PLAY_BACKMUSIC,
        EVENT_TELEPORT,
    }
}
