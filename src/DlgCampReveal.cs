/// <summary>
/// Adds nothing to DlgPanel; all its behaviour comes from the base.
/// </summary>
public class DlgCampReveal : DlgPanel
{
}
