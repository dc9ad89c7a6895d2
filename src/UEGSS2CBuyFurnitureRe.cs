/*
 * Returns a buy type and then a counted list of furniture entries. The entries reuse the nested
 * Furniture_Info_GS_AddPreViewInfo type from UEGSS2CSyncFurnitureInfo, whose Marshal and UnMarshal
 * define each entry's layout.
 */
using LANRAREL.Common;

public class UEGSS2CBuyFurnitureRe : UEGSCmd
{
    public int buyType;
    public UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[] infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(buyType);
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        // Null elements are replaced with a default-constructed entry, so each counted slot still
        // goes through that type's Marshal.
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            (infos[i] != null ? infos[i] : new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        buyType = os.unmarshal_int();
        // The count is cast from unsigned; anything above int.MaxValue turns negative and the
        // allocation below throws.
        int ninfos = (int)os.uncompact_uint32();
        infos = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo();
            infos[i].UnMarshal(os);
        }
    }
}
