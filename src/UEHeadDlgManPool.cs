using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives each object its head dialog and takes it back; head dialogs given back are kept hidden
/// for reuse until the level changes.
/// </summary>
public class UEHeadDlgManPool
{
    private static UEHeadDlgManPool sInstance;

    private Dictionary<UEObject, UEHeadDlgMan> mInUse = new Dictionary<UEObject, UEHeadDlgMan>();
    private List<UEHeadDlgMan> mFree = new List<UEHeadDlgMan>();

    public static UEHeadDlgManPool GetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new UEHeadDlgManPool();
        }
        return sInstance;
    }

    public UEHeadDlgMan GetObjHead(UEObject obj, Transform parent)
    {
        UEHeadDlgMan head;
        if (mInUse.TryGetValue(obj, out head))
            return head;
        if (mFree.Count > 0)
        {
            head = mFree[mFree.Count - 1];
            mFree.RemoveAt(mFree.Count - 1);
        }
        else
        {
            head = new GameObject("HEAD_DLG").AddComponent<UEHeadDlgMan>();
        }
        head.transform.parent = parent;
        head.ShowAll(true);
        mInUse[obj] = head;
        return head;
    }

    public void ReleaseObjHeadRef(UEObject obj)
    {
        UEHeadDlgMan head;
        if (!mInUse.TryGetValue(obj, out head))
            return;
        mInUse.Remove(obj);
        if (head != null)
        {
            head.ShowAll(false);
            mFree.Add(head);
        }
    }

    /// <summary>
    /// The kept head dialogs belonged to the old level's scene and go with it.
    /// </summary>
    public void OnLoadNewLevel()
    {
        for (int i = 0; i < mFree.Count; i++)
        {
            if (mFree[i] != null)
                Object.Destroy(mFree[i].gameObject);
        }
        mFree.Clear();
    }

    private List<UEObject> mTmpLost = new List<UEObject>();

    /// <summary>
    /// Forgets the head dialogs destroyed with their scene.
    /// </summary>
    public void Tick(uint deltime)
    {
        mTmpLost.Clear();
        foreach (KeyValuePair<UEObject, UEHeadDlgMan> pair in mInUse)
        {
            if (pair.Value == null)
                mTmpLost.Add(pair.Key);
        }
        for (int i = 0; i < mTmpLost.Count; i++)
        {
            mInUse.Remove(mTmpLost[i]);
        }
    }

    public void Release()
    {
        OnLoadNewLevel();
        foreach (UEHeadDlgMan head in mInUse.Values)
        {
            if (head != null)
                Object.Destroy(head.gameObject);
        }
        mInUse.Clear();
    }
}
