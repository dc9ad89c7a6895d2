/// <summary>
/// No members of its own; it acts as a plain DlgPanel.
/// </summary>
public class DlgMountSealCompose : DlgPanel
{
}
