/*
 * Command 3001 carries two ints, furniture_index then interaction_index. MarshalBody writes them
 * and UnMarshalBody reads them back in that order.
 */
using LANRAREL.Common;

public class UEGSC2SHomeInteraction : UEGSCmd
{
    public const ushort CMD_ID = 3001;

    public UEGSC2SHomeInteraction() : base(CMD_ID)
    {
    }

    public int furniture_index;
    public int interaction_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(furniture_index);
        os.marshal(interaction_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        furniture_index = os.unmarshal_int();
        interaction_index = os.unmarshal_int();
    }
}
