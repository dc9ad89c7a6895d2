/// <summary>
/// Holds a joystick, its axis as a Vector2, and a name.
/// </summary>
public class DlgJoystickParam
{
    public DlgJoystick joystick;

    public UnityEngine.Vector2 joystickAxis;

    public string joystickName;
}
