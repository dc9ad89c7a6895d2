/*
 * Command with id 33 whose body is one int, type, written after the id and read back from the same
 * place.
 */
using LANRAREL.Common;

public class UEGSC2SRessurect : UEGSCmd
{
    public const ushort CMD_ID = 33;

    public UEGSC2SRessurect() : base(CMD_ID)
    {
    }

    public int type;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(type);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        type = os.unmarshal_int();
    }
}
