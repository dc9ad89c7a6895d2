/*
 * Carries one home's furnishing state: owner id, two uint tids, gender and owner name, then
 * length-prefixed arrays of furniture and maids, a maid_size int and one Active record. Nested
 * types each serialize their own fields, and MarshalBody calls them in field order, so the wire
 * layout is the concatenation of those calls. UnMarshalBody replaces every array and the Active
 * record with new instances.
 */
using LANRAREL.Common;

public class UEGSS2CSyncFurnitureInfo : UEGSCmd
{
    /// <summary>
    /// Extends Furniture_Info_GS with a previewId; its Marshal and UnMarshal hide the base ones
    /// with new rather than overriding them.
    /// </summary>
    public class Furniture_Info_GS_AddPreViewInfo : Furniture_Info_GS
    {
        public int previewId;

        /// <summary>
        /// Because this method hides rather than overrides, it runs only when called through this
        /// derived type; through a Furniture_Info_GS reference, previewId would be skipped. The
        /// base fields go first, then previewId.
        /// </summary>
        public new void Marshal(OctetsStreamLE os)
        {
            base.Marshal(os);
            os.marshal(previewId);
        }

        public new void UnMarshal(OctetsStreamLE os)
        {
            base.UnMarshal(os);
            previewId = os.unmarshal_int();
        }
    }

    /// <summary>
    /// Six ints in order: tid, statu, index, dir, cellX, cellZ.
    /// </summary>
    public class Furniture_Info_GS
    {
        public int tid;
        public int statu;
        public int index;
        public int dir;
        public int cellX;
        public int cellZ;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(statu);
            os.marshal(index);
            os.marshal(dir);
            os.marshal(cellX);
            os.marshal(cellZ);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
            statu = os.unmarshal_int();
            index = os.unmarshal_int();
            dir = os.unmarshal_int();
            cellX = os.unmarshal_int();
            cellZ = os.unmarshal_int();
        }
    }

    public class Maid
    {
        public int tid;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
        }
    }

    /// <summary>
    /// A tid and an index, written in that order; exactly one Active is always sent, even when
    /// _active is null.
    /// </summary>
    public class Active
    {
        public int tid;
        public int index;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(index);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
            index = os.unmarshal_int();
        }
    }

    public long owner_id;
    public uint landmark_tid;
    public uint home_tid;
    public int gender;
    public string owner_name;
    /// <summary>
    /// Declared as the derived type so that the loops below call the Marshal and UnMarshal that
    /// include previewId.
    /// </summary>
    public UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[] infos;
    public UEGSS2CSyncFurnitureInfo.Maid[] maids;
    public int maid_size;
    public UEGSS2CSyncFurnitureInfo.Active _active;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(owner_id);
        os.marshal(landmark_tid);
        os.marshal(home_tid);
        os.marshal(gender);
        os.marshal(owner_name);
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            (infos[i] != null ? infos[i] : new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo()).Marshal(os);
        }
        // For maids of length 3, this writes prefix 3 then three single-int records; a null maids
        // writes 0 and comes back as an empty array.
        os.compact_uint32(maids == null ? 0u : (uint)maids.Length);
        for (int i = 0; maids != null && i < maids.Length; i++)
        {
            (maids[i] != null ? maids[i] : new UEGSS2CSyncFurnitureInfo.Maid()).Marshal(os);
        }
        // maid_size is sent on its own after the maids array and is not checked against
        // maids.Length.
        os.marshal(maid_size);
        (_active != null ? _active : new UEGSS2CSyncFurnitureInfo.Active()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        owner_id = os.unmarshal_long();
        landmark_tid = os.unmarshal_uint();
        home_tid = os.unmarshal_uint();
        gender = os.unmarshal_int();
        owner_name = os.unmarshal_String();
        int ninfos = (int)os.uncompact_uint32();
        infos = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo();
            infos[i].UnMarshal(os);
        }
        int nmaids = (int)os.uncompact_uint32();
        maids = new UEGSS2CSyncFurnitureInfo.Maid[nmaids];
        for (int i = 0; i < nmaids; i++)
        {
            maids[i] = new UEGSS2CSyncFurnitureInfo.Maid();
            maids[i].UnMarshal(os);
        }
        maid_size = os.unmarshal_int();
        _active = new UEGSS2CSyncFurnitureInfo.Active();
        _active.UnMarshal(os);
    }
}
