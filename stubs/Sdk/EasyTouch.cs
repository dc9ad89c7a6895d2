// Stand-in for the EasyTouch touch library: its events and pick handler; the player's touch commands raise the events.
using UnityEngine;

public class EasyTouch
{
    public delegate void TouchHandler(Gesture gesture);
    public delegate GameObject GetCustomPickGameObject(Vector2 position);

    public static event TouchHandler On_TouchDown;
    public static event TouchHandler On_SimpleTap;
    public static event TouchHandler On_DragStart;
    public static event TouchHandler On_Drag;
    public static event TouchHandler On_DragEnd;
    public static event TouchHandler On_Pinch;
    public static event TouchHandler On_JoystickTouchStart;
    public static event TouchHandler On_JoystickTouchDown;
    public static event TouchHandler On_JoystickTouchUp;
    public static event TouchHandler On_JoystickSimpleTap;
    public static event TouchHandler On_JoystickDoubleTap;

    private static GetCustomPickGameObject mPickHandler = null;

    public static void SetCustomPickHandler(GetCustomPickGameObject handler)
    {
        mPickHandler = handler;
    }

    /// <summary>
    /// Forgets the finger's touch, so it starts a new gesture next time it is down.
    /// </summary>
    public static void ResetTouch(int fingerIndex)
    {
    }

    // A finger that goes down at one screen point, is held at another for the frames that the
    // caller runs between Hold calls, and goes up there; these are the joystick's touches, or a
    // drag of the object that the custom pick handler picks where the finger goes down.
    private static bool mDragging;

    public static void Press(Vector2 position)
    {
        mDragging = mPickHandler != null && mPickHandler(position) != null;
        Raise(mDragging ? On_DragStart : On_JoystickTouchStart, position);
    }

    public static void Hold(Vector2 position)
    {
        Raise(mDragging ? On_Drag : On_JoystickTouchDown, position);
    }

    public static void Release(Vector2 position)
    {
        Raise(mDragging ? On_DragEnd : On_JoystickTouchUp, position);
        mDragging = false;
    }

    private static void Raise(TouchHandler handler, Vector2 position)
    {
        Gesture gesture = new Gesture();
        gesture.position = position;
        gesture.touchCount = 1;
        if (handler != null)
            handler(gesture);
    }

    // A tap at the screen point.
    public static void Tap(Vector2 position)
    {
        Gesture gesture = new Gesture();
        gesture.position = position;
        gesture.startPosition = position;
        gesture.touchCount = 1;
        if (On_SimpleTap != null)
            On_SimpleTap(gesture);
    }
}
