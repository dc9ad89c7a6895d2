/*
 * Carries a length-prefixed array of Mount records followed by an int switch_tid. Each Mount holds
 * tid, level, a length-prefixed int array stars, a uint end_time and a length-prefixed int array
 * equips, written and read in that order by Mount.Marshal and Mount.UnMarshal. The outer body
 * methods hand each record to those two methods.
 */
using LANRAREL.Common;

public class UEGSS2CMountInfo : UEGSCmd
{
    public class Mount
    {
        public int tid;
        public int level;
        public int[] stars;
        public uint end_time;
        public int[] equips;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(level);
            // Null arrays go out as length 0 and come back as empty arrays, so a Mount with no
            // stars adds only one compact length at this point.
            os.compact_uint32(stars == null ? 0u : (uint)stars.Length);
            for (int i = 0; stars != null && i < stars.Length; i++)
            {
                os.marshal(stars[i]);
            }
            os.marshal(end_time);
            os.compact_uint32(equips == null ? 0u : (uint)equips.Length);
            for (int i = 0; equips != null && i < equips.Length; i++)
            {
                os.marshal(equips[i]);
            }
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
            level = os.unmarshal_int();
            int nstars = (int)os.uncompact_uint32();
            stars = new int[nstars];
            for (int i = 0; i < nstars; i++)
            {
                stars[i] = os.unmarshal_int();
            }
            end_time = os.unmarshal_uint();
            int nequips = (int)os.uncompact_uint32();
            equips = new int[nequips];
            for (int i = 0; i < nequips; i++)
            {
                equips[i] = os.unmarshal_int();
            }
        }
    }

    public UEGSS2CMountInfo.Mount[] mounts;
    public int switch_tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(mounts == null ? 0u : (uint)mounts.Length);
        // Null Mount slots are written as a default Mount, whose null arrays go out as length 0,
        // keeping the record count equal to the length prefix so that switch_tid is read at the
        // right place.
        for (int i = 0; mounts != null && i < mounts.Length; i++)
        {
            (mounts[i] != null ? mounts[i] : new UEGSS2CMountInfo.Mount()).Marshal(os);
        }
        os.marshal(switch_tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int nmounts = (int)os.uncompact_uint32();
        mounts = new UEGSS2CMountInfo.Mount[nmounts];
        for (int i = 0; i < nmounts; i++)
        {
            mounts[i] = new UEGSS2CMountInfo.Mount();
            mounts[i].UnMarshal(os);
        }
        switch_tid = os.unmarshal_int();
    }
}
