/*
 * Carries a result code and a products value as two ints, with the result first.
 */
using LANRAREL.Common;

public class UEGSS2CEquipDecompose : UEGSCmd
{
    public int result;
    public int products;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(products);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        products = os.unmarshal_int();
    }
}
