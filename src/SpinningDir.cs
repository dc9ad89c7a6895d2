/// <summary>
/// Two spin directions: SPINNING_LEFT is 0 and SPINNING_RIGHT follows as 1.
/// </summary>
public enum SpinningDir
{
    SPINNING_LEFT = 0,
    SPINNING_RIGHT,
}
