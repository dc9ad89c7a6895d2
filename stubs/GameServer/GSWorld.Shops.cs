// Stands in for the game server: the shops' and settings' answers (exchange counts).
public partial class GSWorld
{
    // The exchanges done of a config, as the client shows the times left.
    private void SendExchangeCount(int configId)
    {
        string key = "exchange." + configId;
        int done;
        mRole.vars.TryGetValue(key, out done);
        mRole.vars[key] = ++done;
        UEGSS2CSetLongCoolDown cd = Make<UEGSS2CSetLongCoolDown>();
        cd.id = configId;
        cd.exchange_count = (uint)done;
        Send(cd);
    }
}
