/*
 * Sends a map ID, a count, a counted list of unsigned region values and a trailing valid flag.
 */
using LANRAREL.Common;

public class UEGSS2CDynRegionChgInfo : UEGSCmd
{
    public int mapid;
    public int count;
    public uint[] regions;
    public bool valid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(mapid);
        os.marshal(count);
        // The prefix comes from regions.Length, not from count; a null regions array sends zero
        // entries.
        os.compact_uint32(regions == null ? 0u : (uint)regions.Length);
        for (int i = 0; regions != null && i < regions.Length; i++)
        {
            os.marshal(regions[i]);
        }
        // valid follows the region list, so the reader only reaches it after consuming every
        // region.
        os.marshal(valid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        mapid = os.unmarshal_int();
        count = os.unmarshal_int();
        int nregions = (int)os.uncompact_uint32();
        regions = new uint[nregions];
        for (int i = 0; i < nregions; i++)
        {
            regions[i] = os.unmarshal_uint();
        }
        valid = os.unmarshal_boolean();
    }
}
