/// <summary>
/// A preview panel with no members beyond DlgPanel's own.
/// </summary>
public class DlgHostMedalPropPreview : DlgPanel
{
}
