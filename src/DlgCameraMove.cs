/// <summary>
/// Declares a panel type with nothing beyond the DlgPanel base.
/// </summary>
public class DlgCameraMove : DlgPanel
{
}
