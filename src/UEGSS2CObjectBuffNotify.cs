/*
 * Carries an int count, a length-prefixed array of Buff_T records and a long id. Each Buff_T holds
 * a ushort buff, three ints and a long sender, written and read in that order. The outer body
 * methods hand each record to Buff_T, so id follows the last buff on the wire.
 */
using LANRAREL.Common;

public class UEGSS2CObjectBuffNotify : UEGSCmd
{
    public class Buff_T
    {
        public ushort buff;
        public int level;
        public int buffEndTime;
        public int persistTime;
        public long sender;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(buff);
            os.marshal(level);
            os.marshal(buffEndTime);
            os.marshal(persistTime);
            os.marshal(sender);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            buff = os.unmarshal_ushort();
            level = os.unmarshal_int();
            buffEndTime = os.unmarshal_int();
            persistTime = os.unmarshal_int();
            sender = os.unmarshal_long();
        }
    }

    /// <summary>
    /// Sent as its own int; nothing here ties it to buffList.Length.
    /// </summary>
    public int count;
    public UEGSS2CObjectBuffNotify.Buff_T[] buffList;
    public long id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        os.compact_uint32(buffList == null ? 0u : (uint)buffList.Length);
        // Null slots are written as a default Buff_T, so the number of records matches the length
        // prefix.
        for (int i = 0; buffList != null && i < buffList.Length; i++)
        {
            (buffList[i] != null ? buffList[i] : new UEGSS2CObjectBuffNotify.Buff_T()).Marshal(os);
        }
        os.marshal(id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        int nbuffList = (int)os.uncompact_uint32();
        buffList = new UEGSS2CObjectBuffNotify.Buff_T[nbuffList];
        for (int i = 0; i < nbuffList; i++)
        {
            buffList[i] = new UEGSS2CObjectBuffNotify.Buff_T();
            buffList[i].UnMarshal(os);
        }
        id = os.unmarshal_long();
    }
}
