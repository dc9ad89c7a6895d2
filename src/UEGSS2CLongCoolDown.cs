/*
 * Carries an int count and a length-prefixed list of ItemList entries, each an int id and a uint
 * exchange_count. Both body methods walk count, list length, then entries in the same order, and
 * reading always builds fresh entry objects.
 */
using LANRAREL.Common;

public class UEGSS2CLongCoolDown : UEGSCmd
{
    public class ItemList
    {
        public int id;
        public uint exchange_count;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(id);
            os.marshal(exchange_count);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            id = os.unmarshal_int();
            exchange_count = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// Sent as its own field; nothing here ties it to itemList.Length.
    /// </summary>
    public int count;
    public UEGSS2CLongCoolDown.ItemList[] itemList;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        // A null list goes out as length 0 and comes back as an empty array, not null.
        os.compact_uint32(itemList == null ? 0u : (uint)itemList.Length);
        for (int i = 0; itemList != null && i < itemList.Length; i++)
        {
            (itemList[i] != null ? itemList[i] : new UEGSS2CLongCoolDown.ItemList()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        int nitemList = (int)os.uncompact_uint32();
        itemList = new UEGSS2CLongCoolDown.ItemList[nitemList];
        for (int i = 0; i < nitemList; i++)
        {
            itemList[i] = new UEGSS2CLongCoolDown.ItemList();
            itemList[i].UnMarshal(os);
        }
    }
}
