/// <summary>
/// An empty DlgPanel subclass with no fields or methods of its own.
/// </summary>
public class DlgLeagueDinnerPush : DlgPanel
{
}
