/// <summary>
/// The entry to decorating, shown to the owner in his house: its button asks to begin.
/// </summary>
public class DlgHomeDecorationPush : DlgPanel
{
    public DlgButton _decorateButton;

    public override void OnInit()
    {
        base.OnInit();

        if (_decorateButton != null)
        {
            _decorateButton.SetOnClickCallback(UEC2SCmd.BeginDecoration);
        }
    }
}
