/// <summary>
/// A DlgPanel with no members of its own.
/// </summary>
public class DlgCharge : DlgPanel
{
}
