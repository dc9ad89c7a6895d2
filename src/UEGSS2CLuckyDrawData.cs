/*
 * Carries a length-prefixed array of FreeData entries, each a pair of ints,
 * next_free_draw_timestamp and free_draw_times. MarshalBody writes the compact length and then
 * each entry through FreeData.Marshal; UnMarshalBody reads the length and fills a new array of
 * that size.
 */
using LANRAREL.Common;

public class UEGSS2CLuckyDrawData : UEGSCmd
{
    public class FreeData
    {
        public int next_free_draw_timestamp;
        public int free_draw_times;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(next_free_draw_timestamp);
            os.marshal(free_draw_times);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            next_free_draw_timestamp = os.unmarshal_int();
            free_draw_times = os.unmarshal_int();
        }
    }

    public UEGSS2CLuckyDrawData.FreeData[] freeDatas;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(freeDatas == null ? 0u : (uint)freeDatas.Length);
        // Null slots are written as a default FreeData with both ints 0, so the number of entries
        // always matches the length already written.
        for (int i = 0; freeDatas != null && i < freeDatas.Length; i++)
        {
            (freeDatas[i] != null ? freeDatas[i] : new UEGSS2CLuckyDrawData.FreeData()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int nfreeDatas = (int)os.uncompact_uint32();
        freeDatas = new UEGSS2CLuckyDrawData.FreeData[nfreeDatas];
        for (int i = 0; i < nfreeDatas; i++)
        {
            freeDatas[i] = new UEGSS2CLuckyDrawData.FreeData();
            freeDatas[i].UnMarshal(os);
        }
    }
}
