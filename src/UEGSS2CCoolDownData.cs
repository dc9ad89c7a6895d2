/*
 * Sends a count value and then a counted list of cooldown items. Each item holds an index, a
 * current cooldown time and a maximum cooldown time as three ints. The nested item type handles
 * one entry, and the outer body methods loop over the list in the same order.
 */
using LANRAREL.Common;

public class UEGSS2CCoolDownData : UEGSCmd
{
    public class item
    {
        public int idx;
        public int cdTime;
        public int maxCDTime;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(idx);
            os.marshal(cdTime);
            os.marshal(maxCDTime);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            idx = os.unmarshal_int();
            cdTime = os.unmarshal_int();
            maxCDTime = os.unmarshal_int();
        }
    }

    public int count;
    public UEGSS2CCoolDownData.item[] itemList;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // count is written as its own int, while the list carries a separate length prefix, and
        // the two are not checked against each other.
        os.marshal(count);
        os.compact_uint32(itemList == null ? 0u : (uint)itemList.Length);
        // A null slot is written as a zeroed item, so two items with one of them null still yield
        // six ints after the prefix.
        for (int i = 0; itemList != null && i < itemList.Length; i++)
        {
            (itemList[i] != null ? itemList[i] : new UEGSS2CCoolDownData.item()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        int nitemList = (int)os.uncompact_uint32();
        // Rebuilt on every read; a zero prefix leaves an empty array, never null.
        itemList = new UEGSS2CCoolDownData.item[nitemList];
        for (int i = 0; i < nitemList; i++)
        {
            itemList[i] = new UEGSS2CCoolDownData.item();
            itemList[i].UnMarshal(os);
        }
    }
}
