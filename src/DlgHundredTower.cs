/// <summary>
/// The hundred tower: the highest layer the host passed in each mode and the experience bonus
/// the layers give.
/// </summary>
public class DlgHundredTower : DlgPanel
{
    /// <summary>
    /// OnShow and both tower callbacks call RefreshTower, which reads each label's value from the
    /// current dungeon. The ticket purchase answer changes nothing on this panel.
    /// </summary>
    public UILabel _normalLayerLabel;
    public UILabel _challengeLayerLabel;
    public UILabel _expAddLabel;

    public override void OnShow()
    {
        base.OnShow();
        RefreshTower();
    }

    public void OnBuyTowerTicketRe(UEGSS2CBuyTowerChallengeTimeRe gsCmdMsg)
    {
    }

    public void OnCmdTowerReCallBack()
    {
        RefreshTower();
    }

    public void OnDataRecieve(UEGSS2CTowerLayerRe gsCmdMsg)
    {
        RefreshTower();
    }

    private void RefreshTower()
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon == null)
        {
            // Without a dungeon, every label keeps the text it had.
            return;
        }
        if (_normalLayerLabel != null)
        {
            _normalLayerLabel.text = dungeon.GetTowerLayer(UEDungeon.DUNGEON_TOWER_MODE.Normal).ToString();
        }
        if (_challengeLayerLabel != null)
        {
            _challengeLayerLabel.text = dungeon.GetTowerLayer(UEDungeon.DUNGEON_TOWER_MODE.Challenge).ToString();
        }
        if (_expAddLabel != null)
        {
            _expAddLabel.text = dungeon.GetHundredTowerExpAdd().ToString();
        }
    }
}
