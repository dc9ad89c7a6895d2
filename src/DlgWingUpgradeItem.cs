/// <summary>
/// Draws this child dialog on the topmost 2D UI camera layer.
/// </summary>
public class DlgWingUpgradeItem : DlgChild
{

    protected override void OnEnable()
    {
        base.OnEnable();
        SetLayer(DlgCamLayer.UI_2D_Top);
    }
}
