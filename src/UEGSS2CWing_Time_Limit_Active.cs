/*
 * Serializes an int num, followed by a compact-length-prefixed array of Info records. Each record
 * is two unsigned ints. Null entries are written as zeroed records, and a null array is written as
 * empty.
 */
using LANRAREL.Common;

public class UEGSS2CWing_Time_Limit_Active : UEGSCmd
{
    /// <summary>
    /// A record of two uints, ID then timeStamp. They are read with unmarshal_uint, so values above
    /// int.MaxValue keep their unsigned meaning.
    /// </summary>
    public class Info
    {
        public uint ID;
        public uint timeStamp;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(ID);
            os.marshal(timeStamp);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            ID = os.unmarshal_uint();
            timeStamp = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// num is its own int, separate from the length prefix of info, and nothing here compares the
    /// two.
    /// </summary>
    public int num;
    public UEGSS2CWing_Time_Limit_Active.Info[] info;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(num);
        os.compact_uint32(info == null ? 0u : (uint)info.Length);
        for (int i = 0; info != null && i < info.Length; i++)
        {
            (info[i] != null ? info[i] : new UEGSS2CWing_Time_Limit_Active.Info()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        num = os.unmarshal_int();
        // Reading always creates a fresh array sized by the prefix and fills every slot with a new
        // Info.
        int ninfo = (int)os.uncompact_uint32();
        info = new UEGSS2CWing_Time_Limit_Active.Info[ninfo];
        for (int i = 0; i < ninfo; i++)
        {
            info[i] = new UEGSS2CWing_Time_Limit_Active.Info();
            info[i].UnMarshal(os);
        }
    }
}
