/// <summary>
/// Declares nothing beyond its DlgPanel base.
/// </summary>
public class DlgChargeHelp : DlgPanel
{
}
