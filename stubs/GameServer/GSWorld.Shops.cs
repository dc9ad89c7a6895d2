// Stands in for the game server: the shops' and settings' answers (exchange counts, the auction's
// items and money).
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

    // The count of the item at the pack slot leaves the pack (for a lot).
    public bool TakePackSlot(int slot, int tid, int count)
    {
        GSItem item = At(mRole.pack, slot);
        if (item == null || item.tid != tid || item.count < count || count <= 0)
        {
            return false;
        }
        item.count -= count;
        if (item.count == 0)
        {
            mRole.pack.Remove(item);
        }
        SendPack();
        return true;
    }

    // A lot bought: its price paid and its item in the pack.
    public void Buy(int tid, int count, uint price)
    {
        mRole.money -= price;
        AddItem(tid, count);
        SendPack();
        SendMoney();
    }
}
