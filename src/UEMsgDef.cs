/// <summary>
/// The camera messages' ids as the camera controls name them (the same ids as UEMsgType's).
/// </summary>
public static class UEMsgDef
{
    public const uint MSG_ID_CAM_ROTATE = UEMsgType.MSG_CAM_ROTATE;
    public const uint MSG_ID_CAM_ZOOMING = UEMsgType.MSG_CAM_ZOOMING;
    public const uint MSG_ID_CAM_RECOVER = UEMsgType.MSG_CAM_QUICKRECOVER;
    public const uint MSG_ID_CAM_PUSH = UEMsgType.MSG_CAM_PUSH;
    public const uint MSG_ID_CAM_HOMEMOVE = UEMsgType.MSG_CAM_HOME_MOVE;
}
