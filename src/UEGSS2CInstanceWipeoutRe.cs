/*
 * Carries wipeout_tid as an int followed by one nested Result of four ints: battle_exp,
 * evaluate_exp, battle_money and evaluate_money. UnMarshalBody reads the int, then builds a new
 * Result and fills it.
 */
using LANRAREL.Common;

public class UEGSS2CInstanceWipeoutRe : UEGSCmd
{
    public class Result
    {
        public int battle_exp;
        public int evaluate_exp;
        public int battle_money;
        public int evaluate_money;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(battle_exp);
            os.marshal(evaluate_exp);
            os.marshal(battle_money);
            os.marshal(evaluate_money);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            battle_exp = os.unmarshal_int();
            evaluate_exp = os.unmarshal_int();
            battle_money = os.unmarshal_int();
            evaluate_money = os.unmarshal_int();
        }
    }

    public int wipeout_tid;
    public UEGSS2CInstanceWipeoutRe.Result result;

    /// <summary>
    /// A null result is sent as a new Result of four zero ints, so the reader always finds four
    /// values after wipeout_tid.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(wipeout_tid);
        (result != null ? result : new UEGSS2CInstanceWipeoutRe.Result()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        wipeout_tid = os.unmarshal_int();
        result = new UEGSS2CInstanceWipeoutRe.Result();
        result.UnMarshal(os);
    }
}
