/*
 * Carries a length-prefixed array of InfoMatter, each marshalled by InfoMatter itself.
 */
using LANRAREL.Common;

public class UEGSS2CMatterInfoList : UEGSCmd
{
    public InfoMatter[] infoList;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(infoList == null ? 0u : (uint)infoList.Length);
        // A null array writes length 0, and a null slot writes a default InfoMatter, so the reader
        // always finds as many entries as the length says.
        for (int i = 0; infoList != null && i < infoList.Length; i++)
        {
            (infoList[i] != null ? infoList[i] : new InfoMatter()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int ninfoList = (int)os.uncompact_uint32();
        infoList = new InfoMatter[ninfoList];
        for (int i = 0; i < ninfoList; i++)
        {
            infoList[i] = new InfoMatter();
            infoList[i].UnMarshal(os);
        }
    }
}
