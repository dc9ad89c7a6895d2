/*
 * Sends an array of Furniture_Info_GS entries that belong to UEGSS2CSyncFurnitureInfo. The array
 * goes out as a compact_uint32 length followed by each entry's own Marshal, so the byte layout of
 * each entry is set by that type. A null array is sent as length 0. A null element is written as a
 * fresh default instance, so the number of entries still matches the prefix.
 */
using LANRAREL.Common;

public class UEGSS2CPutFurnitureRe : UEGSCmd
{
    public UEGSS2CSyncFurnitureInfo.Furniture_Info_GS[] infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            (infos[i] != null ? infos[i] : new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int ninfos = (int)os.uncompact_uint32();
        infos = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS();
            infos[i].UnMarshal(os);
        }
    }
}
