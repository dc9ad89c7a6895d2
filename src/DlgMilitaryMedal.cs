/// <summary>
/// Declares no members of its own; it behaves as the DlgPanel it extends.
/// </summary>
public class DlgMilitaryMedal : DlgPanel
{
}
