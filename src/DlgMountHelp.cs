/// <summary>
/// Declares nothing beyond DlgPanel, whose behaviour it takes unchanged.
/// </summary>
public class DlgMountHelp : DlgPanel
{
}
