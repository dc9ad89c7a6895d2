/// <summary>
/// No members of its own; it behaves as DlgPanel does.
/// </summary>
public class DlgProgressBar : DlgPanel
{
}
