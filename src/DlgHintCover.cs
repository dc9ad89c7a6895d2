/// <summary>
/// A panel whose static ResLoading method does nothing when it is called.
/// </summary>
public class DlgHintCover : DlgPanel
{
    public static void ResLoading()
    {
    }
}
