/// <summary>
/// The layer that marks where the screen is touched.
/// </summary>
public class DlgTouchScreen : DlgPanel
{
    /// <summary>
    /// Hides the touch layer when it is open.
    /// </summary>
    public static void HideTouch()
    {
        DlgTouchScreen dlg = UIManager.Instance.GetDialog<DlgTouchScreen>();
        if (dlg != null)
        {
            dlg.Show(false);
        }
    }
}
