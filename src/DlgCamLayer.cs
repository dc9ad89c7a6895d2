/// <summary>
/// The UI camera layers that a dialog can be drawn on.
/// </summary>
public enum DlgCamLayer
{
    UI_2D,
    UI_2D_Top,
}
