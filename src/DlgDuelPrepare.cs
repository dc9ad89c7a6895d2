public class DlgDuelPrepare : DlgPanel
{
    // The window lasts as long as the host's prepare: it closes once its count-down is over, or the
    // duel has started or ended.
    protected override void Tick()
    {
        base.Tick();

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || host.DuelInfo.DuelState != UEPlayer.DUEL_INFO.DUEL_STATE.STATE_PREPARE || host.DuelInfo.DuelTimeCnt <= 0)
        {
            Close();
        }
    }
}
