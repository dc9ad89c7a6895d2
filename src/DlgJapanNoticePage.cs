/// <summary>
/// A notice page panel with nothing beyond DlgPanel's members.
/// </summary>
public class DlgJapanNoticePage : DlgPanel
{
}
