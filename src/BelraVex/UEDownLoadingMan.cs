/*
 * Queues WWW downloads and runs up to MaxLoadingNum at once, keeping a waiting list and a loading
 * list. AddLoader merges duplicate names. Each Update polls the running downloads, drops at most
 * one finished entry, then starts at most one waiting entry, taking the highest priority first. A
 * further check on the resource manager can hold back new starts, and ReleaseDownLoading cancels
 * one entry by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
public class UEDownLoadingMan
{
    private bool mSortDirty;

    private List<UEDownLoading> mLstWaiting = new List<UEDownLoading>();

    private List<UEDownLoading> mLstLoading = new List<UEDownLoading>();

    public UEDownLoadingMan()
    {
        MaxLoadingNum = 3;

        // A positive platform value replaces the default of 3, while zero or a negative value
        // keeps it.
        if (UEPlatform.Platform.MaxBundleLoadCount > 0)
            MaxLoadingNum = UEPlatform.Platform.MaxBundleLoadCount;
    }

    internal int MaxLoadingNum { get; set; }

    internal void Release()
    {
        // Waiting entries hold no WWW, so they are cleared without Release.
        mLstWaiting.Clear();
        int len = mLstLoading.Count;
        for (int i = 0; i < len; i++)
        {
            mLstLoading[i].Release();
        }
        mLstLoading.Clear();
    }

    internal int GetDownLoadingCount()
    {
        return mLstLoading.Count;
    }

    internal int GetWaitingCount()
    {
        return mLstWaiting.Count;
    }

    /// <summary>
    /// Releases the entry; a waiting entry is left in its list, while a loading entry is removed
    /// from the loading list so it no longer holds a slot.
    /// </summary>
    internal bool ReleaseDownLoading(string bundlename)
    {
        UEDownLoading loading = GetWaiting(bundlename);

        if (loading != null)
        {
            loading.Release();
            return true;
        }
        
        loading = GetLoading(bundlename);
        if (loading != null)
        {
            mLstLoading.Remove(loading);
            loading.Release();
            return true;
        }
        return false;
    }

    internal UEDownLoading GetLoadingInMan(string bundlename)
    {
        // The waiting list is searched first, and AddLoader keeps each name in at most one list.
        UEDownLoading loading = GetWaiting(bundlename);

        if (loading != null)
        {
            return loading;
        }
        return GetLoading(bundlename);
    }

    internal UEDownLoading GetLoading(string name)
    {
        int len = mLstLoading.Count;
        for (int i = 0; i < len; i++)
        {
            if (mLstLoading[i].IsLoading(name))
            {
                return mLstLoading[i];
            }
        }
        return null;
    }

    internal UEDownLoading GetWaiting(string name)
    {
        int len = mLstWaiting.Count;
        for (int i = 0; i < len; ++i)
        {
            if (mLstWaiting[i].IsLoading(name))
            {
                return mLstWaiting[i];
            }
        }
        return null;
    }

    internal UEDownLoading GetDownLoadingByIndex(int index)
    {
        if (index < 0 || index >= mLstLoading.Count)
        {
            return null;
        }

        return mLstLoading[index];
    }

    internal UEDownLoading GetWaitForLoaderByIndex(int index)
    {
        if (index < 0 || index >= mLstWaiting.Count)
        {
            return null;
        }

        return mLstWaiting[index];
    }

    internal bool AddLoader(UELoadParam param)
    {
        UEDownLoading loading = GetWaiting(param.Name);
        if (loading != null)
        {
            // Priorities compare by enum value. When the new one is higher, the old callbacks are
            // placed before the new ones: old A and new B run A then B. With equal or lower
            // priority nothing changes and the new callbacks are dropped.
            if (loading.Param.Priority < param.Priority)
            {
                // param is a local copy of the struct, so its changes reach the entry only through
                // the Param setter below.
                param.CallAction = loading.Param.CallAction + param.CallAction;
                loading.Param = param;
                mSortDirty = true;
            }
            return false;
        }

        // A name already downloading is not queued again, and its callbacks are not attached.
        loading = GetLoading(param.Name);
        if (loading != null)
        {
            return false;
        }

        UEDownLoading l = new UEDownLoading(param);
        l.State = LoadState.Wait;
        mLstWaiting.Add(l);
        mSortDirty = true;
        return true;
    }

    internal void Update()
    {
        int len = mLstLoading.Count;
        for (int i = 0; i < len; ++i)
        {
            UEDownLoading l = mLstLoading[i];
            l.Update();
            if (l.CanDestroy())
            {
                mLstLoading.RemoveAt(i);
                l.Release();
                // The list shifts on RemoveAt while len stays fixed, so only one entry is removed
                // per frame.
                break;
            }
        }
        
        // When this refuses, the running downloads were still polled, but no new one starts this
        // frame.
        if( !BelraVexRoot.ResMgr.CanLoadBundleByCount(MaxLoadingNum) )
            return;

        if (mLstLoading.Count < MaxLoadingNum && mLstWaiting.Count > 0)
        {
            SortLoader();
            UEDownLoading l = mLstWaiting[0];
            mLstWaiting.RemoveAt(0);
            mLstLoading.Add(l);
            l.BeginLoad();
            // Gives the new download its first poll in the same frame it starts.
            l.Update();
        }
    }

    private void SortLoader()
    {
        if (!mSortDirty)
        {
            return;
        }

        mSortDirty = false;
        if (mLstWaiting.Count >= 2)
        {
            mLstWaiting.Sort(SortLoaderByPriority);
        }
    }

    /// <summary>
    /// Descending priority; equal priorities compare as equal.
    /// </summary>
    private int SortLoaderByPriority(UEDownLoading l, UEDownLoading r)
    {
        if (r.Param.Priority < l.Param.Priority)
        {
            return -1;
        }
        if (r.Param.Priority > l.Param.Priority)
        {
            return 1;
        }
        return 0;
    }
}
}
