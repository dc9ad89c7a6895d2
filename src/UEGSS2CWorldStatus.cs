/*
 * Sends one byte worldType, followed by four ints, param1 to param4, in that order. Both
 * directions must keep the byte-then-ints layout.
 */
using LANRAREL.Common;

public class UEGSS2CWorldStatus : UEGSCmd
{
    public byte worldType;
    public int param1;
    public int param2;
    public int param3;
    public int param4;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(worldType);
        os.marshal(param1);
        os.marshal(param2);
        os.marshal(param3);
        os.marshal(param4);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        worldType = os.unmarshal_byte();
        param1 = os.unmarshal_int();
        param2 = os.unmarshal_int();
        param3 = os.unmarshal_int();
        param4 = os.unmarshal_int();
    }
}
