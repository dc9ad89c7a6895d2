/// <summary>
/// Adds nothing to DlgPanel; its back button and closing are inherited.
/// </summary>
public class DlgNoticeDialog : DlgPanel
{
}
