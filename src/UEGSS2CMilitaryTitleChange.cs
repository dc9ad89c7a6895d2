/*
 * Carries playerID as a long, then military_big_level and military_small_level as ints;
 * UnMarshalBody reads exactly the sequence that MarshalBody writes.
 */
using LANRAREL.Common;

public class UEGSS2CMilitaryTitleChange : UEGSCmd
{
    public long playerID;
    public int military_big_level;
    public int military_small_level;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerID);
        os.marshal(military_big_level);
        os.marshal(military_small_level);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerID = os.unmarshal_long();
        military_big_level = os.unmarshal_int();
        military_small_level = os.unmarshal_int();
    }
}
