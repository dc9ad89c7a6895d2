/// <summary>
/// Breaking through a cultivate's stage: its stage and blessing.
/// </summary>
public class DlgCommonCultivateBreakChild : DlgChild
{
    public UILabel _stageLabel;
    public UILabel _blessLabel;

    /// <summary>
    /// A null info returns at once and leaves both labels showing what they showed before.
    /// </summary>
    public void ResetCultivateInfo(UECultivateInfo cultivateInfo)
    {
        if (cultivateInfo == null)
        {
            return;
        }
        // Each label is checked on its own, so a missing one is skipped while the other is still
        // filled.
        if (_stageLabel != null)
        {
            _stageLabel.text = cultivateInfo.CultivateStage.ToString();
        }
        if (_blessLabel != null)
        {
            _blessLabel.text = cultivateInfo.Blessing.ToString();
        }
    }
}
