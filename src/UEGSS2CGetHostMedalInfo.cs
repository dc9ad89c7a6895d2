/*
 * Body is three ints, title_big_level, title_small_level and hostMedalInfo, written and read in
 * that order with no count or tag between them.
 */
using LANRAREL.Common;

public class UEGSS2CGetHostMedalInfo : UEGSCmd
{
    public int title_big_level;
    public int title_small_level;
    public int hostMedalInfo;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(title_big_level);
        os.marshal(title_small_level);
        os.marshal(hostMedalInfo);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        title_big_level = os.unmarshal_int();
        title_small_level = os.unmarshal_int();
        hostMedalInfo = os.unmarshal_int();
    }
}
