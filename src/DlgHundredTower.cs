public class DlgHundredTower : DlgPanel
{
    public void OnBuyTowerTicketRe(UEGSS2CBuyTowerChallengeTimeRe gsCmdMsg)
    {
    }

    public void OnCmdTowerReCallBack()
    {
    }

    public void OnDataRecieve(UEGSS2CTowerLayerRe gsCmdMsg)
    {
    }
}
