/// <summary>
/// Direction of a message: IN is zero and OUT is one.
/// </summary>
public enum MsgOrientation
{
    IN = 0,
    OUT = 1,
}
