/*
 * Serializes three ints, a compact-length-prefixed array of InfoInfo records, and a trailing int
 * purpose. Each InfoInfo in turn writes its ints, an int array and an array of QuenchInfo pairs,
 * so the stream nests two levels deep. Every array is preceded by its compact length, and reading
 * rebuilds every array new from those prefixes. Writer and reader must keep the same field order
 * at every level.
 */
using LANRAREL.Common;

public class UEGSS2CWingInfo : UEGSCmd
{
    /// <summary>
    /// A (type, value) int pair.
    /// </summary>
    public class QuenchInfo
    {
        public int type;
        public int value;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(type);
            os.marshal(value);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            type = os.unmarshal_int();
            value = os.unmarshal_int();
        }
    }

    /// <summary>
    /// One record: tid, stage, the sub_level ints, bless, item_index, quench_point_conut and the
    /// quenching pairs, in that order.
    /// </summary>
    public class InfoInfo
    {
        public int tid;
        public int stage;
        public int[] sub_level;
        public int bless;
        public int item_index;
        public int quench_point_conut;
        public UEGSS2CWingInfo.QuenchInfo[] quenchingInfos;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(stage);
            // A null sub_level is written as length 0, so on the other side it reads back as an
            // empty array, not null.
            os.compact_uint32(sub_level == null ? 0u : (uint)sub_level.Length);
            for (int i = 0; sub_level != null && i < sub_level.Length; i++)
            {
                os.marshal(sub_level[i]);
            }
            os.marshal(bless);
            os.marshal(item_index);
            os.marshal(quench_point_conut);
            os.compact_uint32(quenchingInfos == null ? 0u : (uint)quenchingInfos.Length);
            for (int i = 0; quenchingInfos != null && i < quenchingInfos.Length; i++)
            {
                (quenchingInfos[i] != null ? quenchingInfos[i] : new UEGSS2CWingInfo.QuenchInfo()).Marshal(os);
            }
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
            stage = os.unmarshal_int();
            // This prefix is read between stage and bless. Reading the ints in any other order
            // would misalign everything that follows.
            int nsub_level = (int)os.uncompact_uint32();
            sub_level = new int[nsub_level];
            for (int i = 0; i < nsub_level; i++)
            {
                sub_level[i] = os.unmarshal_int();
            }
            bless = os.unmarshal_int();
            item_index = os.unmarshal_int();
            quench_point_conut = os.unmarshal_int();
            int nquenchingInfos = (int)os.uncompact_uint32();
            quenchingInfos = new UEGSS2CWingInfo.QuenchInfo[nquenchingInfos];
            for (int i = 0; i < nquenchingInfos; i++)
            {
                quenchingInfos[i] = new UEGSS2CWingInfo.QuenchInfo();
                quenchingInfos[i].UnMarshal(os);
            }
        }
    }

    public int wingID;
    public int go_ahead;
    /// <summary>
    /// num is sent as its own int and is not tied to the length of Info.
    /// </summary>
    public int num;
    public UEGSS2CWingInfo.InfoInfo[] Info;
    public int purpose;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(wingID);
        os.marshal(go_ahead);
        os.marshal(num);
        os.compact_uint32(Info == null ? 0u : (uint)Info.Length);
        for (int i = 0; Info != null && i < Info.Length; i++)
        {
            (Info[i] != null ? Info[i] : new UEGSS2CWingInfo.InfoInfo()).Marshal(os);
        }
        // purpose comes after the whole Info array, so the reader only reaches it once every
        // nested record has been consumed.
        os.marshal(purpose);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        wingID = os.unmarshal_int();
        go_ahead = os.unmarshal_int();
        num = os.unmarshal_int();
        int nInfo = (int)os.uncompact_uint32();
        Info = new UEGSS2CWingInfo.InfoInfo[nInfo];
        for (int i = 0; i < nInfo; i++)
        {
            Info[i] = new UEGSS2CWingInfo.InfoInfo();
            Info[i].UnMarshal(os);
        }
        purpose = os.unmarshal_int();
    }
}
