using System.Collections.Generic;

/// <summary>
/// Keeps the NPCs in sight by id. It makes a monster or a service NPC from the server's info by
/// the kind of the NPC's template, re-inits one it already has, ticks them and drops those whose
/// disappearing has ended.
/// </summary>
public class UENPCMan : UEManager
{
    private Dictionary<long, UENPC> mNPCs = new Dictionary<long, UENPC>();
    private List<long> mTmpRemove = new List<long>();
    // The templates name no model of their own, so each NPC wears the placeholder.
    private const string NPC_MODEL = "Model&NPC&npc&npc.mod";

    public UENPCMan(UEWorld world) : base(world)
    {
    }

    public Dictionary<long, UENPC> GetNpcDict()
    {
        return mNPCs;
    }

    /// <summary>
    /// born tells that the NPC was just born in sight; infoChange re-inits an NPC already here.
    /// </summary>
    public UENPC NPCEnter(InfoNPC info, bool born, bool infoChange)
    {
        UENPC npc;
        if (mNPCs.TryGetValue(info.nid, out npc))
        {
            npc.InfoChange = infoChange;
            npc.BornInSight = born;
            npc.Init(info);
            return npc;
        }
        npc = CreateNPC(info.tid);
        npc.BornInSight = born;
        if (!npc.Init(info))
        {
            npc.Release();
            return null;
        }
        mNPCs[info.nid] = npc;
        npc.LoadNPCModel(NPC_MODEL);
        return npc;
    }

    private UENPC CreateNPC(uint tid)
    {
        DATA_TYPE type = DATA_TYPE.DT_INVALID;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            dataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out type);
        }
        if (type == DATA_TYPE.DT_NPC_CONFIG)
        {
            return new UENPCServer(this);
        }
        return new UENPCMonster(this);
    }

    /// <summary>
    /// The NPC fades out and is dropped once its disappearing ends; a dead NPC dissolves.
    /// </summary>
    public void NPCDisappear(long nid, bool dead)
    {
        UENPC npc;
        if (!mNPCs.TryGetValue(nid, out npc))
            return;
        UnselectByHost(nid);
        npc.Disappear(dead ? UENPC.DISAPPEAR_TYPE.DISSORVE : UENPC.DISAPPEAR_TYPE.FADEOUT);
    }

    public void NPCLeave(long nid, bool release)
    {
        UENPC npc;
        if (!mNPCs.TryGetValue(nid, out npc))
            return;
        mNPCs.Remove(nid);
        UnselectByHost(nid);
        if (release)
        {
            npc.Release();
        }
    }

    private void UnselectByHost(long nid)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.GetSelTarget() == nid)
        {
            host.UNSelectTarget();
        }
    }

    public UENPC GetNPC(long nid, uint bornStamp = 0, bool onlyAlive = false)
    {
        UENPC npc;
        if (!mNPCs.TryGetValue(nid, out npc))
            return null;
        if (onlyAlive && (npc.IsDead() || npc.IsDiappearing()))
            return null;
        return npc;
    }

    /// <summary>
    /// Finds the NPC even while it disappears.
    /// </summary>
    public UENPC SeekOutNPC(long nid)
    {
        UENPC npc;
        mNPCs.TryGetValue(nid, out npc);
        return npc;
    }

    public UENPC GetNPCByTid(uint tid)
    {
        foreach (UENPC npc in mNPCs.Values)
        {
            if (npc.TID == tid)
                return npc;
        }
        return null;
    }

    /// <summary>
    /// The NPC nearest the host among those whose template is in tids.
    /// </summary>
    public UENPC FindNearestNPC(List<uint> tids, bool onlyMonster, bool onlyAlive, bool onlyServer, bool onlySelectable = false)
    {
        UENPC best = null;
        foreach (UENPC npc in mNPCs.Values)
        {
            if (tids != null && !tids.Contains(npc.TID))
                continue;
            if (onlyMonster && !npc.IsMonster())
                continue;
            if (onlyServer && !npc.IsSevNPC())
                continue;
            if (onlyAlive && (npc.IsDead() || npc.IsDiappearing()))
                continue;
            if (onlySelectable && !npc.CanSelect())
                continue;
            if (best == null || npc.DistToHost < best.DistToHost)
                best = npc;
        }
        return best;
    }

    public override void Tick(uint deltime)
    {
        mTmpRemove.Clear();
        foreach (KeyValuePair<long, UENPC> pair in mNPCs)
        {
            pair.Value.Tick(deltime);
            if (pair.Value.ShouldDisappear())
                mTmpRemove.Add(pair.Key);
        }
        for (int i = 0; i < mTmpRemove.Count; i++)
        {
            NPCLeave(mTmpRemove[i], true);
        }
    }

    public override bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        bool hit = false;
        foreach (UENPC npc in mNPCs.Values)
        {
            if (npc.RayTrace(traceInfo))
                hit = true;
        }
        return hit;
    }

    public override bool OnLeaveWorld()
    {
        mTmpRemove.Clear();
        mTmpRemove.AddRange(mNPCs.Keys);
        for (int i = 0; i < mTmpRemove.Count; i++)
        {
            NPCLeave(mTmpRemove[i], true);
        }
        return true;
    }
}
