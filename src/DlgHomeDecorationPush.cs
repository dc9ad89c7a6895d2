/// <summary>
/// The entry to decorating, shown to the owner in his house: its button asks to begin; another opens
/// the home's information.
/// </summary>
public class DlgHomeDecorationPush : DlgPanel
{
    public DlgButton _decorateButton;
    public DlgButton _infoButton;

    public override void OnInit()
    {
        base.OnInit();

        if (_decorateButton != null)
        {
            _decorateButton.SetOnClickCallback(UEC2SCmd.BeginDecoration);
        }
        _infoButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgHomeInfo>(false); });
    }
}
