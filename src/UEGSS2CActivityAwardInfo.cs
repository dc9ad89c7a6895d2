/*
 * Encodes activity award state in three parts, in fixed order: a compact-counted array of Info
 * records, a compact-counted array of NumberInfo records, then the int all. Each NumberInfo writes
 * its own compact-counted IdxInfo array after its tid, so decoding follows the same nested layout
 * that the marshal side writes. Null arrays encode as count 0 and null elements as
 * default-constructed records, so a decoded message has non-null arrays with non-null entries.
 */
using LANRAREL.Common;

public class UEGSS2CActivityAwardInfo : UEGSCmd
{
    public class Info
    {
        public long tid;
        public int award_qualification;
        public int award_value;
        public int award_idx;
        public int award_mask;
        public int last_award_time;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(award_qualification);
            os.marshal(award_value);
            os.marshal(award_idx);
            os.marshal(award_mask);
            os.marshal(last_award_time);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_long();
            award_qualification = os.unmarshal_int();
            award_value = os.unmarshal_int();
            award_idx = os.unmarshal_int();
            award_mask = os.unmarshal_int();
            last_award_time = os.unmarshal_int();
        }
    }

    public class NumberInfo
    {
        public class IdxInfo
        {
            public int index;
            public int number;

            public void Marshal(OctetsStreamLE os)
            {
                os.marshal(index);
                os.marshal(number);
            }

            public void UnMarshal(OctetsStreamLE os)
            {
                index = os.unmarshal_int();
                number = os.unmarshal_int();
            }
        }

        public long tid;
        public UEGSS2CActivityAwardInfo.NumberInfo.IdxInfo[] idx_infos;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            // A null idx_infos writes count 0, and decoding then gives an empty array, so the null
            // itself is not preserved.
            os.compact_uint32(idx_infos == null ? 0u : (uint)idx_infos.Length);
            // Null entries become a default IdxInfo (index 0, number 0), so the receiver sees
            // zeros rather than a gap.
            for (int i = 0; idx_infos != null && i < idx_infos.Length; i++)
            {
                (idx_infos[i] != null ? idx_infos[i] : new UEGSS2CActivityAwardInfo.NumberInfo.IdxInfo()).Marshal(os);
            }
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_long();
            // A count above int.MaxValue casts to a negative length, and the array allocation
            // below then throws.
            int nidx_infos = (int)os.uncompact_uint32();
            idx_infos = new UEGSS2CActivityAwardInfo.NumberInfo.IdxInfo[nidx_infos];
            for (int i = 0; i < nidx_infos; i++)
            {
                idx_infos[i] = new UEGSS2CActivityAwardInfo.NumberInfo.IdxInfo();
                idx_infos[i].UnMarshal(os);
            }
        }
    }

    public UEGSS2CActivityAwardInfo.Info[] info;
    public UEGSS2CActivityAwardInfo.NumberInfo[] number_infos;
    public int all;

    /// <summary>
    /// The order here is info, then number_infos, then all, and UnMarshalBody mirrors it. Because
    /// all is read last, any change to either array's layout shifts where all is found.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(info == null ? 0u : (uint)info.Length);
        for (int i = 0; info != null && i < info.Length; i++)
        {
            (info[i] != null ? info[i] : new UEGSS2CActivityAwardInfo.Info()).Marshal(os);
        }
        os.compact_uint32(number_infos == null ? 0u : (uint)number_infos.Length);
        for (int i = 0; number_infos != null && i < number_infos.Length; i++)
        {
            (number_infos[i] != null ? number_infos[i] : new UEGSS2CActivityAwardInfo.NumberInfo()).Marshal(os);
        }
        os.marshal(all);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // Example: with two Info entries and one NumberInfo holding three IdxInfo entries,
        // decoding reads count 2, then two Info records, count 1, a long tid, count 3, three
        // index/number pairs, and finally all.
        int ninfo = (int)os.uncompact_uint32();
        info = new UEGSS2CActivityAwardInfo.Info[ninfo];
        for (int i = 0; i < ninfo; i++)
        {
            info[i] = new UEGSS2CActivityAwardInfo.Info();
            info[i].UnMarshal(os);
        }
        int nnumber_infos = (int)os.uncompact_uint32();
        number_infos = new UEGSS2CActivityAwardInfo.NumberInfo[nnumber_infos];
        for (int i = 0; i < nnumber_infos; i++)
        {
            number_infos[i] = new UEGSS2CActivityAwardInfo.NumberInfo();
            number_infos[i].UnMarshal(os);
        }
        all = os.unmarshal_int();
    }
}
