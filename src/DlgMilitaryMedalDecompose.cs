/// <summary>
/// Adds nothing to DlgPanel; opening, back button and closing come from there.
/// </summary>
public class DlgMilitaryMedalDecompose : DlgPanel
{
}
