/// <summary>
/// A node of a dialog that is shown and hidden as a whole.
/// </summary>
public class DlgContainer : DlgObject
{
}
