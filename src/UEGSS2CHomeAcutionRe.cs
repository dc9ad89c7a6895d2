/*
 * Writes a house record, then retcode and world_id as ints; reading builds a new house record
 * first and then reads the two ints.
 */
using LANRAREL.Common;

public class UEGSS2CHomeAcutionRe : UEGSCmd
{
    public UEGSS2CSyncHouseInfo.house_info info;
    public int retcode;
    public int world_id;

    /// <summary>
    /// A null info is written as a freshly constructed house_info, so the reader still finds a
    /// record ahead of retcode.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        (info != null ? info : new UEGSS2CSyncHouseInfo.house_info()).Marshal(os);
        os.marshal(retcode);
        os.marshal(world_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        info = new UEGSS2CSyncHouseInfo.house_info();
        info.UnMarshal(os);
        retcode = os.unmarshal_int();
        world_id = os.unmarshal_int();
    }
}
