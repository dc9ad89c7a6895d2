/*
 * Sends a counted list of ints and nothing else: the count comes first, then each value.
 */
using LANRAREL.Common;

public class UEGSS2CBuyBackActivityInfo : UEGSCmd
{
    public int[] infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null infos is sent as a count of zero, and reading it back yields an empty array,
        // never null.
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            os.marshal(infos[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int ninfos = (int)os.uncompact_uint32();
        infos = new int[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = os.unmarshal_int();
        }
    }
}
