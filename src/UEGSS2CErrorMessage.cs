/*
 * Carries an int message code plus a variable-length int parameter list, sent as a compact count
 * followed by that many ints.
 */
using LANRAREL.Common;

public class UEGSS2CErrorMessage : UEGSCmd
{
    public int message;
    public int[] arrParam;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(message);
        // A null array is sent as count 0, so after a round trip the receiver holds an empty
        // array, never null.
        os.compact_uint32(arrParam == null ? 0u : (uint)arrParam.Length);
        for (int i = 0; arrParam != null && i < arrParam.Length; i++)
        {
            os.marshal(arrParam[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        message = os.unmarshal_int();
        // The count decides how many ints follow; with a count of 2 the loop reads exactly two
        // more ints after message.
        int narrParam = (int)os.uncompact_uint32();
        arrParam = new int[narrParam];
        for (int i = 0; i < narrParam; i++)
        {
            arrParam[i] = os.unmarshal_int();
        }
    }
}
