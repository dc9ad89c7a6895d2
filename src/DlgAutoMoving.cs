/// <summary>
/// Adds nothing to DlgObject; it behaves only as its base does.
/// </summary>
public class DlgAutoMoving : DlgObject
{
}
