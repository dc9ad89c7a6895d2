using LANRAREL.Common;

/// <summary>
/// Sends four ints: iswin, last_high_rank, defender_rank and bind_cash. Reading takes them back in
/// the same order. Since all four share a type, a reorder in only one method would mix up the
/// values without failing.
/// </summary>
public class UEGSS2CPvpladderChallengeAward : UEGSCmd
{
    public int iswin;
    public int last_high_rank;
    public int defender_rank;
    public int bind_cash;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(iswin);
        os.marshal(last_high_rank);
        os.marshal(defender_rank);
        os.marshal(bind_cash);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        iswin = os.unmarshal_int();
        last_high_rank = os.unmarshal_int();
        defender_rank = os.unmarshal_int();
        bind_cash = os.unmarshal_int();
    }
}
