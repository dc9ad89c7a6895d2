/*
 * Keeps each matter in sight keyed by its mid and picks its class when it first enters: a template
 * whose config type is a mine config becomes a UEMatterMine, and any other becomes a plain
 * UEMatter. Leaving, disappearing and pickup all remove and release the matter. The nearest-mine
 * searches compare DistToHost over the mines kept, and leaving the world releases every matter.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps the matters in sight by id: mines, made from mine templates, and other things.
/// </summary>
public class UEMatterMan : UEManager
{
    private Dictionary<long, UEMatter> mMatters = new Dictionary<long, UEMatter>();
    private List<long> mTmpRemove = new List<long>();

    public UEMatterMan(UEWorld world) : base(world)
    {
    }

    public Dictionary<long, UEMatter> GetMatterDict()
    {
        return mMatters;
    }

    public UEMatter MatterEnter(InfoMatter info, bool born)
    {
        UEMatter matter;
        // A mid already kept is not made again; its existing object takes the new info and keeps
        // the class chosen when it first entered.
        if (mMatters.TryGetValue(info.mid, out matter))
        {
            matter.Init(info, born);
            return matter;
        }
        // Without a data manager the type stays DT_INVALID, so the matter is made as a plain
        // UEMatter.
        DATA_TYPE type = DATA_TYPE.DT_INVALID;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            dataMan.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out type);
        }
        matter = type == DATA_TYPE.DT_MINE_CONFIG ? new UEMatterMine(this) : new UEMatter(this);
        // A failed Init releases the matter and returns null without keeping it.
        if (!matter.Init(info, born))
        {
            matter.Release();
            return null;
        }
        mMatters[info.mid] = matter;
        return matter;
    }

    public void MatterLeave(long mid)
    {
        UEMatter matter;
        // An unknown mid is ignored, so a repeated leave does nothing.
        if (!mMatters.TryGetValue(mid, out matter))
            return;
        mMatters.Remove(mid);
        matter.Release();
    }

    public void MatterDisappear(long mid)
    {
        MatterLeave(mid);
    }

    /// <summary>
    /// A picked-up matter leaves the world.
    /// </summary>
    public void MatterPickup(long mid, long idPlayer)
    {
        MatterLeave(mid);
    }

    public UEMatter GetMatter(long mid, uint bornStamp = 0)
    {
        UEMatter matter;
        mMatters.TryGetValue(mid, out matter);
        return matter;
    }

    /// <summary>
    /// The mine of template tid nearest the host; onlyGatherable skips mines others gather.
    /// </summary>
    public UEMatterMine FindNearestMine(uint tid, bool onlyGatherable = false)
    {
        UEMatterMine best = null;
        foreach (UEMatter matter in mMatters.Values)
        {
            UEMatterMine mine = matter as UEMatterMine;
            if (mine == null || mine.TID != tid)
                continue;
            // Only the status bit is asked here, so a mine out of reach still counts, while one
            // another player gathers returns CHECK_STATUS and is skipped.
            if (onlyGatherable && mine.GatherCheck(false, UEMatterMine.CHECK_STATUS) != 0)
                continue;
            if (best == null || mine.DistToHost < best.DistToHost)
                best = mine;
        }
        return best;
    }

    /// <summary>
    /// The nearest mine that passes the GatherCheck conditions in mask.
    /// </summary>
    public UEMatterMine FindNearestGatherableMine(bool showHint, uint mask)
    {
        UEMatterMine best = null;
        foreach (UEMatter matter in mMatters.Values)
        {
            UEMatterMine mine = matter as UEMatterMine;
            if (mine == null || mine.GatherCheck(showHint, mask) != 0)
                continue;
            if (best == null || mine.DistToHost < best.DistToHost)
                best = mine;
        }
        return best;
    }

    public override void Tick(uint deltime)
    {
        foreach (UEMatter matter in mMatters.Values)
        {
            matter.Tick(deltime);
        }
    }

    public override bool OnLeaveWorld()
    {
        // The keys are copied first because MatterLeave removes entries from mMatters, which must
        // not change while it is enumerated.
        mTmpRemove.Clear();
        mTmpRemove.AddRange(mMatters.Keys);
        for (int i = 0; i < mTmpRemove.Count; i++)
        {
            MatterLeave(mTmpRemove[i]);
        }
        return true;
    }
}
