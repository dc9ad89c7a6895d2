/*
 * Tracks which objects the host is currently interacting with. AddInterator creates an entry or
 * refreshes an existing one, Tick counts every entry down and drops those that reach zero, and
 * IsInPVPInteraction reports whether any live entry is a non-duel attack exchange with a player.
 */
using UnityEngine;
using System.Collections.Generic;

public class UEHostInterator
{
    /// <summary>
    /// With millisecond ticks, an entry lives 15 seconds after its last refresh.
    /// </summary>
    private const int LIFE_TOTAL_CNT = 15000;		// 持续时间


    private int mLeftCnt;

    public UEHostInterator(long id, INTERACT_TYPE type, bool duel = false)
    {
        this.InteractType = type;
        this.ObjID = id;
        this.IsDuel = duel;

        mLeftCnt = LIFE_TOTAL_CNT;
    }

    // 交互对象
    public long ObjID
    {
        get;
        set;
    }

    // 交互类型
    public INTERACT_TYPE InteractType
    {
        get;
        set;
    }

    // 是否比武邀请
    public bool IsDuel
    {
        get;
        set;
    }

    // 剩余计数
    public int LeftCnt { get { return mLeftCnt; } }

    public void ResetCnt()
    {
        mLeftCnt = LIFE_TOTAL_CNT;
    }

    // TICK
    public void Tick(uint deltime)
    {
        // The count may go negative; the manager removes the entry once it is at or below zero.
        mLeftCnt -= (int)deltime;
    }
}

public class UEHostInteratorMan
{
    Dictionary<long, UEHostInterator> mDictInterator = new Dictionary<long, UEHostInterator>();

    public UEHostInteratorMan()
    {
    }

    // 清除
    public void Clear()
    {
        mDictInterator.Clear();
    }

    // 获取交互信息
    public UEHostInterator GetInterator(long id)
    {
        UEHostInterator info = null;
        mDictInterator.TryGetValue(id, out info);
        return info;
    }

    // 添加交互对象
    public void AddInterator(long id, INTERACT_TYPE type, bool duel = false)
    {
        // An existing entry gets the new type and a full lifetime, but keeps its original IsDuel
        // value.
        UEHostInterator exist = this.GetInterator(id);
        if (exist != null)
        {
            exist.InteractType = type;
            exist.ResetCnt();

            return;
        }

        var inter = new UEHostInterator(id, type, duel);
        mDictInterator.Add(id, inter);

        return;
    }

    public bool IsHostInterator(long id)
    {
        return GetInterator(id) != null;
    }

    // TICK
    List<long> mLstRemove = new List<long>();
    /// <summary>
    /// Expired ids are collected first and removed after the loop, because removing from a
    /// dictionary while enumerating it throws. The stored ObjID equals the dictionary key, so
    /// removing by ObjID removes the right entry.
    /// </summary>
    public void Tick(uint deltime)
    {
        mLstRemove.Clear();
        Dictionary<long, UEHostInterator>.Enumerator itr = mDictInterator.GetEnumerator();
        while (itr.MoveNext())
        {
            var pair = itr.Current;
            if (pair.Value != null)
            {
                var tickPair = itr.Current;
                tickPair.Value.Tick(deltime);

                var checkPair = itr.Current;
                if (checkPair.Value.LeftCnt <= 0)
                {
                    mLstRemove.Add(itr.Current.Value.ObjID);
                }
            }
        }

        for (int i = 0; i < mLstRemove.Count; ++i)
        {
            mDictInterator.Remove(mLstRemove[i]);
        }
    }

    // 是否处于pvp交互中
    public bool IsInPVPInteraction()
    {
        Dictionary<long, UEHostInterator>.Enumerator itr = mDictInterator.GetEnumerator();
        while (itr.MoveNext())
        {
            UEHostInterator inter = itr.Current.Value;
            if (inter != null
                && UENetDef.IsPlayerID(inter.ObjID)
                && !inter.IsDuel)
            {
                if (inter.InteractType == INTERACT_TYPE.HOST_ATTACK
                    || inter.InteractType == INTERACT_TYPE.ATTACK_HOST)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
