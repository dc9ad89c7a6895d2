/// <summary>
/// An empty DlgPanel subclass; opening and closing are inherited.
/// </summary>
public class DlgPreviewPush : DlgPanel
{
}
