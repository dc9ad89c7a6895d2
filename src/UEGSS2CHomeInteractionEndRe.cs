/*
 * Sends roleId as a long, then furniture_index and interaction_index as ints; UnMarshalBody reads
 * the long first, matching the write order.
 */
using LANRAREL.Common;

public class UEGSS2CHomeInteractionEndRe : UEGSCmd
{
    public long roleId;
    public int furniture_index;
    public int interaction_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(roleId);
        os.marshal(furniture_index);
        os.marshal(interaction_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        roleId = os.unmarshal_long();
        furniture_index = os.unmarshal_int();
        interaction_index = os.unmarshal_int();
    }
}
