/*
 * Queues bundle loads and runs at most MaxLoadingNum of them at once. AddLoader puts new names in
 * a waiting list and merges duplicates. Each Update polls the running loads, drops at most one
 * finished entry, then starts at most one waiting entry, taking the highest priority first.
 * Sorting happens only when the waiting list has changed since the last sort.
 */
using System.Collections.Generic;

namespace BelraVex
{
public class UEBundleLoadingMan
{
    private bool mSortDirty;

    private List<UEBundleLoading> mLstWaiting = new List<UEBundleLoading>();

    private List<UEBundleLoading> mLstLoading = new List<UEBundleLoading>();

    public UEBundleLoadingMan()
    {
        // Counts every entry in the loading list, including finished ones not yet removed.
        MaxLoadingNum = 3;
    }

    internal int MaxLoadingNum { get; set; }

    internal void Release()
    {
        // Waiting entries have not started, so they are cleared without Release.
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

    internal UEBundleLoading GetLoadingInMan(string bundlename)
    {
        // The waiting list is checked first. A name sits in at most one list, since AddLoader
        // refuses names that are already waiting or loading.
        UEBundleLoading loading = GetWaiting(bundlename);

        if (loading != null)
        {
            return loading;
        }
        return GetLoading(bundlename);
    }

    internal UEBundleLoading GetLoading(string name)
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

    internal UEBundleLoading GetWaiting(string name)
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

    internal UEBundleLoading GetDownLoadingByIndex(int index)
    {
        if (index < 0 || index >= mLstLoading.Count)
        {
            return null;
        }

        return mLstLoading[index];
    }

    internal UEBundleLoading GetWaitForLoaderByIndex(int index)
    {
        if (index < 0 || index >= mLstWaiting.Count)
        {
            return null;
        }

        return mLstWaiting[index];
    }

    internal bool AddLoader(UEBundleLoadParam param)
    {
        // A duplicate request for a waiting name only raises its priority; the new param replaces
        // the old one and keeps its callbacks, and false means no new entry.
        UEBundleLoading loading = GetWaiting(param.Name);
        if (loading != null)
        {
            // Priorities compare by enum value, and the old callbacks run before the new ones: old
            // A and new B give A+B, calling A then B. With equal or lower priority the request
            // changes nothing and its callbacks are not attached.
            if (loading.Param.Priority < param.Priority)
            {
                param.CallAction = loading.Param.CallAction + param.CallAction;
                loading.Param = param;
                mSortDirty = true;
            }
            return false;
        }

        // A name already loading is not queued again, and param's callbacks are not attached to
        // it.
        loading = GetLoading(param.Name);
        if (loading != null)
        {
            return false;
        }

        UEBundleLoading l = new UEBundleLoading(param);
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
            UEBundleLoading l = mLstLoading[i];
            l.Update();
            if (l.CanDestroy())
            {
                mLstLoading.RemoveAt(i);
                l.Release();
                // RemoveAt shifts later entries while len stays fixed, so the loop stops after one
                // removal. Other finished entries are removed on later frames.
                break;
            }
        }

        if (mLstLoading.Count < MaxLoadingNum && mLstWaiting.Count > 0)
        {
            SortLoader();
            UEBundleLoading l = mLstWaiting[0];
            mLstWaiting.RemoveAt(0);
            mLstLoading.Add(l);
            l.BeginLoad();
            // Gives the new entry its first poll in the same frame it starts.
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
    /// Orders by descending priority; equal priorities compare as 0 and have no stable order.
    /// </summary>
    private int SortLoaderByPriority(UEBundleLoading l, UEBundleLoading r)
    {
        if (r.Param.Priority == l.Param.Priority)
        {
            return 0;
        }
        if (r.Param.Priority <= l.Param.Priority)
        {
            return -1;
        }
        return 1;
    }

}
}
