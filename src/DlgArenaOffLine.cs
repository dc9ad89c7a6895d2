public class DlgArenaOffLine : DlgPanel
{
    public void RefreshChallengePlayers(LANRAREL.GetPvpTopSpec_Re pProtocol)
    {
    }

    public void RefreshChallengeTimes(int challenge_avaible, int charge_count, int challenge_count)
    {
    }
}
