/// <summary>
/// Adds nothing; its behaviour is inherited from DlgPanel.
/// </summary>
public class DlgPlayerTransformAward : DlgPanel
{
}
