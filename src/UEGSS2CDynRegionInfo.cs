/*
 * Sends a map ID, a valid_count and then a counted list of unsigned region values.
 */
using LANRAREL.Common;

public class UEGSS2CDynRegionInfo : UEGSCmd
{
    public int mapid;
    public int valid_count;
    public uint[] valid_regions;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(mapid);
        os.marshal(valid_count);
        // The length prefix is taken from the array, so valid_count travels independently and is
        // not checked against it. A null array is sent as a count of zero.
        os.compact_uint32(valid_regions == null ? 0u : (uint)valid_regions.Length);
        for (int i = 0; valid_regions != null && i < valid_regions.Length; i++)
        {
            os.marshal(valid_regions[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        mapid = os.unmarshal_int();
        valid_count = os.unmarshal_int();
        int nvalid_regions = (int)os.uncompact_uint32();
        valid_regions = new uint[nvalid_regions];
        for (int i = 0; i < nvalid_regions; i++)
        {
            valid_regions[i] = os.unmarshal_uint();
        }
    }
}
