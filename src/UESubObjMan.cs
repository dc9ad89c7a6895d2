using System.Collections.Generic;

/// <summary>
/// Keeps the sub-objects in sight by id, ticks them and drops those whose disappearing has ended.
/// </summary>
public class UESubObjMan : UEManager
{
    private Dictionary<long, UESubObj> mSubObjs = new Dictionary<long, UESubObj>();
    private List<long> mTmpRemove = new List<long>();

    public UESubObjMan(UEWorld world) : base(world)
    {
    }


    public Dictionary<long, UESubObj> GetSubObjDict()
    {
        return mSubObjs;
    }

    public UESubObj SubObjEnter(InfoSubObj info, bool born, float startTime)
    {
        UESubObj obj;
        if (mSubObjs.TryGetValue(info.sid, out obj))
        {
            obj.Init(info, startTime);
            return obj;
        }
        obj = new UESubObj(this);
        obj.BornInSight = born;
        if (!obj.Init(info, startTime))
        {
            obj.Release();
            return null;
        }
        mSubObjs[info.sid] = obj;
        return obj;
    }

    /// <summary>
    /// Removes the sub-object now, or, when not immediately, marks it dead so that it plays its
    /// disappearing and is dropped when that ends.
    /// </summary>
    public void SubObjLeave(long sid, bool immediately)
    {
        UESubObj obj;
        if (!mSubObjs.TryGetValue(sid, out obj))
            return;
        if (!immediately)
        {
            obj.SetDead(true);
            return;
        }
        mSubObjs.Remove(sid);
        obj.Release();
    }

    public UESubObj GetSubObj(long sid, uint bornStamp = 0)
    {
        UESubObj obj;
        mSubObjs.TryGetValue(sid, out obj);
        return obj;
    }

    public override void Tick(uint deltime)
    {
        mTmpRemove.Clear();
        foreach (KeyValuePair<long, UESubObj> pair in mSubObjs)
        {
            pair.Value.Tick(deltime);
            if (pair.Value.ShouldDisappear())
                mTmpRemove.Add(pair.Key);
        }
        for (int i = 0; i < mTmpRemove.Count; i++)
        {
            SubObjLeave(mTmpRemove[i], true);
        }
    }

    public override bool OnLeaveWorld()
    {
        mTmpRemove.Clear();
        mTmpRemove.AddRange(mSubObjs.Keys);
        for (int i = 0; i < mTmpRemove.Count; i++)
        {
            SubObjLeave(mTmpRemove[i], true);
        }
        return true;
    }
}
