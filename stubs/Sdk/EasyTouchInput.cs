// Stand-in for EasyTouch's input reader: the finger that the joystick holds, -1 for none.
public class EasyTouchInput
{
    public static int JoystickFingerIndex = -1;
}
