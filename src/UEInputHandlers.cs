using UnityEngine;

/// <summary>
/// Turns the touches on the scene into the game's messages: a drag turns the camera (or, while
/// decorating, moves the selected furniture), a pinch zooms it and a tap goes to the host (who
/// picks or walks there), and in a house to its furniture.
/// </summary>
public class UEInputHandlers
{
    /// <summary>
    /// While set (in the newbie area) the host is not to move.
    /// </summary>
    public bool NeverMove { get; set; }

    public void Register()
    {
        EasyTouch.On_DragStart += OnDragStart;
        EasyTouch.On_Drag += OnDrag;
        EasyTouch.On_DragEnd += OnDragEnd;
        EasyTouch.On_Pinch += OnPinch;
        EasyTouch.On_SimpleTap += OnSimpleTap;
        DlgJoystick.On_JoystickMove += OnJoystickMove;
    }

    public void UnRegister()
    {
        EasyTouch.On_DragStart -= OnDragStart;
        EasyTouch.On_Drag -= OnDrag;
        EasyTouch.On_DragEnd -= OnDragEnd;
        EasyTouch.On_Pinch -= OnPinch;
        EasyTouch.On_SimpleTap -= OnSimpleTap;
        DlgJoystick.On_JoystickMove -= OnJoystickMove;
    }

    private static UEGameRun GetGameRun()
    {
        return UEGlobal.GetGameRun();
    }

    // While decorating a house a drag moves the selected furniture, the touch as 16.16 fixed point.
    private static bool PostDecorating(int msg, Gesture gesture)
    {
        UEGameRun run = GetGameRun();
        if (run == null || UEGlobal.GetCamCtrlMan() == null || UEGlobal.GetCamCtrlMan().GetCurCtrlAsHome() == null)
            return false;
        run.PostMessage(msg, 0, (int)(gesture.position.x * 65536), (int)(gesture.position.y * 65536));
        return true;
    }

    // While the gesture panel shows, each gesture is printed on it.
    private static void Print(string info, Gesture gesture)
    {
        UEProfilerBase panel = UEProfiler.Get() == null ? null : UEProfiler.Get().GetProfiler(ProfilerType.GESTURE);
        if (panel != null && panel.Show)
            UEGestureProfiler.AddPrintGesture(info, gesture);
    }

    private void OnDragStart(Gesture gesture)
    {
        Print("DragStart", gesture);
        PostDecorating(UEMsgType.MSG_HOME_FURNITURE_MOVE_STAR, gesture);
    }

    private void OnDragEnd(Gesture gesture)
    {
        Print("DragEnd", gesture);
        PostDecorating(UEMsgType.MSG_HOME_FURNITURE_MOVE_END, gesture);
    }

    private void OnDrag(Gesture gesture)
    {
        Print("Drag", gesture);
        UEGameRun run = GetGameRun();
        if (PostDecorating(UEMsgType.MSG_HOME_FURNITURE_MOVING, gesture))
            return;
        if (run != null)
            run.PostMessage(UEMsgType.MSG_CAM_ROTATE, 0, (int)gesture.deltaPosition.x, (int)gesture.deltaPosition.y);
    }

    private void OnPinch(Gesture gesture)
    {
        Print("Pinch", gesture);
        UEGameRun run = GetGameRun();
        if (run != null)
            run.PostMessage(UEMsgType.MSG_CAM_ZOOMING, 0, (int)gesture.deltaPinch);
    }

    // The tap's position goes as 16.16 fixed point.
    private void OnSimpleTap(Gesture gesture)
    {
        Print("SimpleTap", gesture);
        UEGameRun run = GetGameRun();
        if (run != null)
            run.PostMessage(UEMsgType.MSG_HST_TAP, 0, (int)(gesture.position.x * 65536), (int)(gesture.position.y * 65536));
        // In a house the tap also goes to its furniture.
        if (run != null && UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
            run.PostMessage(UEMsgType.MSG_HOME_FURNITURE_SELECT, 0, (int)(gesture.position.x * 65536), (int)(gesture.position.y * 65536));
    }

    // The stick's direction goes as 16.16 fixed point, as the keys push.
    private void OnJoystickMove(DlgJoystickParam param)
    {
        UEGameRun run = GetGameRun();
        Vector2 axis = param.joystickAxis.normalized;
        if (run != null)
            run.PostMessage(UEMsgType.MSG_HST_PUSHMOVE, 0, (int)(axis.x * 65536), (int)(axis.y * 65536));
    }
}
