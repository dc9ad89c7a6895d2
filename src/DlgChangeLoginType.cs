/// <summary>
/// An empty subclass; DlgPanel supplies everything it does.
/// </summary>
public class DlgChangeLoginType : DlgPanel
{
}
