/*
 * Carries an int tid and a length-prefixed int array, stars.
 */
using LANRAREL.Common;

public class UEGSS2CMountBreak : UEGSCmd
{
    public int tid;
    public int[] stars;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        // A null stars array is written as length 0; reading always yields an array, which is
        // empty when the length is 0.
        os.compact_uint32(stars == null ? 0u : (uint)stars.Length);
        for (int i = 0; stars != null && i < stars.Length; i++)
        {
            os.marshal(stars[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_int();
        int nstars = (int)os.uncompact_uint32();
        stars = new int[nstars];
        for (int i = 0; i < nstars; i++)
        {
            stars[i] = os.unmarshal_int();
        }
    }
}
