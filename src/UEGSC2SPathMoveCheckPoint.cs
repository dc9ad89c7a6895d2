/*
 * Command with id 2 whose body is one int, sample_index; MarshalBody writes it after the id and
 * UnMarshalBody reads it back from the same place.
 */
using LANRAREL.Common;

public class UEGSC2SPathMoveCheckPoint : UEGSCmd
{
    public const ushort CMD_ID = 2;

    public UEGSC2SPathMoveCheckPoint() : base(CMD_ID)
    {
    }

    public int sample_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(sample_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        sample_index = os.unmarshal_int();
    }
}
