/// <summary>
/// An empty DlgPanel subclass with no behaviour of its own.
/// </summary>
public class DlgNotice : DlgPanel
{
}
