/*
 * Writes a furniture info record followed by deleteId; reading rebuilds the record first, then the
 * int.
 */
using LANRAREL.Common;

public class UEGSS2CFurnitureUpgradeRe : UEGSCmd
{
    public UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo info;
    public int deleteId;

    /// <summary>
    /// A null info is replaced by a newly constructed record, so the stream still holds a record
    /// before deleteId and the reader stays aligned.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        (info != null ? info : new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo()).Marshal(os);
        os.marshal(deleteId);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        info = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo();
        info.UnMarshal(os);
        deleteId = os.unmarshal_int();
    }
}
