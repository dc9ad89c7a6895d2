using LANRAREL.Common;

public class UEGSS2CPlayerInfoChange : UEGSCmd
{
    public long roleId;
    public uint faction;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // faction is unsigned and is read back with unmarshal_uint to match.
        os.marshal(roleId);
        os.marshal(faction);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        roleId = os.unmarshal_long();
        faction = os.unmarshal_uint();
    }
}
