/// <summary>
/// The buy-back activity: what the host missed and can buy back, as the server counts it.
/// </summary>
public class UEWelfareActivityBuyBack : UEWelfareActivity
{
    public UEGSS2CBuyBackActivityInfo LastInfo { get; private set; }

    public UEWelfareActivityBuyBack(long id) : base(id)
    {
    }

    public void OnReceiveServerBuyBackActivityData(UEGSS2CBuyBackActivityInfo cmd)
    {
        LastInfo = cmd;
    }
}
