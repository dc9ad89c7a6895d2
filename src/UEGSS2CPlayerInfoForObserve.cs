/*
 * Carries roleid, then level, profession and gender as ints, then skinId as a uint, and both
 * methods keep this order.
 */
using LANRAREL.Common;

// Who another player is and how he looks.
public class UEGSS2CPlayerInfoForObserve : UEGSCmd
{
    public long roleid;
    public int level;
    public int profession;
    public int gender;
    /// <summary>
    /// skinId is unsigned and is read with unmarshal_uint to match how it is written.
    /// </summary>
    public uint skinId;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(roleid);
        os.marshal(level);
        os.marshal(profession);
        os.marshal(gender);
        os.marshal(skinId);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        roleid = os.unmarshal_long();
        level = os.unmarshal_int();
        profession = os.unmarshal_int();
        gender = os.unmarshal_int();
        skinId = os.unmarshal_uint();
    }
}
