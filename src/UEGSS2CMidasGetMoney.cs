/*
 * Carries four ints: get_money, use_cash, use_bindcash and times_today. Both methods use this
 * order, and because the types match, a mismatch would shift values silently rather than fail.
 */
using LANRAREL.Common;

public class UEGSS2CMidasGetMoney : UEGSCmd
{
    public int get_money;
    public int use_cash;
    public int use_bindcash;
    public int times_today;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(get_money);
        os.marshal(use_cash);
        os.marshal(use_bindcash);
        os.marshal(times_today);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        get_money = os.unmarshal_int();
        use_cash = os.unmarshal_int();
        use_bindcash = os.unmarshal_int();
        times_today = os.unmarshal_int();
    }
}
