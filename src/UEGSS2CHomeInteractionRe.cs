/*
 * Carries a bool isEnter, two ints for the furniture and interaction indexes, and a long roleId
 * last. The bool goes first here, so its read must stay ahead of the ints.
 */
using LANRAREL.Common;

public class UEGSS2CHomeInteractionRe : UEGSCmd
{
    public bool isEnter;
    public int furniture_index;
    public int interaction_index;
    public long roleId;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(isEnter);
        os.marshal(furniture_index);
        os.marshal(interaction_index);
        os.marshal(roleId);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        isEnter = os.unmarshal_boolean();
        furniture_index = os.unmarshal_int();
        interaction_index = os.unmarshal_int();
        roleId = os.unmarshal_long();
    }
}
