/// <summary>
/// The transform dungeon's record: the count-down it started with and the kills seen in it.
/// </summary>
public class DlgPlayerTransformRecord : DlgChild
{
    public UILabel _countDownLabel;
    public UILabel _killLabel;

    public void UpdateInfo()
    {
        UEPlayerTransformMan man = UEGlobal.GetPlayerTransformMan();
        if (man == null)
        {
            return;
        }
        if (_countDownLabel != null)
        {
            _countDownLabel.text = man.StartInfo != null ? man.StartInfo.count_down.ToString() : string.Empty;
        }
        if (_killLabel != null)
        {
            _killLabel.text = man.GetKillInfos().Count.ToString();
        }
    }
}
