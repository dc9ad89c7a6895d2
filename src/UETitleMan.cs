/*
 * Keeps the host's titles in a dictionary keyed by id, plus the id of the title he shows, in one
 * lazily made instance. A full list from the server replaces every entry, while single adds and
 * deletes change one entry. Tick drops titles whose expire stamp, in seconds since 1970 as
 * UETimeUtil.GetTime gives it, has passed. Deleting or expiring the shown title sets CurTitle back
 * to 0.
 */
using System.Collections.Generic;

/// <summary>
/// The host's titles by id and the one he shows; titles that expire are dropped as time passes.
/// </summary>
public class UETitleMan
{
    private static UETitleMan sInstance;

    private Dictionary<int, UETitleInfo> mTitles = new Dictionary<int, UETitleInfo>();
    /// <summary>
    /// Reused on each Tick to gather expired ids, because removing entries while enumerating the
    /// dictionary's values would throw.
    /// </summary>
    private List<int> mTmpExpired = new List<int>();

    public static UETitleMan Get()
    {
        if (sInstance == null)
        {
            sInstance = new UETitleMan();
        }
        return sInstance;
    }

    public int CurTitle { get; private set; }

    public void getList(UEGSS2CTitleList recv)
    {
        // Titles missing from the new list are dropped, but CurTitle keeps its value.
        mTitles.Clear();
        for (int i = 0; i < recv.count; i++)
        {
            SetTitle(recv.titles[i].id, recv.titles[i].expire_time);
        }
    }

    public void AddTitle(UEGSS2CPlayerAddTitle recv)
    {
        SetTitle(recv.title, recv.expire_time);
    }

    public void DeleteTitle(UEGSS2CPlayerDelTitle recv)
    {
        mTitles.Remove(recv.title);
        if (CurTitle == recv.title)
        {
            CurTitle = 0;
        }
    }

    private void SetTitle(int id, int expireTime)
    {
        UETitleInfo info = new UETitleInfo();
        info.id = id;
        info.expireTime = expireTime;
        // The indexer replaces an entry with a repeated id, where Add would throw.
        mTitles[id] = info;
    }

    /// <summary>
    /// The owned title id, or, for a title not owned, a title that carries only its id.
    /// </summary>
    public UETitleInfo getTitleInfo(int id)
    {
        if (id <= 0)
            return null;
        UETitleInfo info;
        if (!mTitles.TryGetValue(id, out info))
        {
            info = new UETitleInfo();
            info.id = id;
        }
        return info;
    }

    public ICollection<UETitleInfo> GetTitles()
    {
        return mTitles.Values;
    }

    public void setCurTitle(int id)
    {
        CurTitle = id;
    }

    public void Tick(uint deltime)
    {
        int now = UETimeUtil.GetTime();
        mTmpExpired.Clear();
        foreach (UETitleInfo info in mTitles.Values)
        {
            // An expireTime of 0 never expires. With expireTime 1000 and now 1000, the title
            // counts as expired.
            if (info.expireTime > 0 && info.expireTime <= now)
                mTmpExpired.Add(info.id);
        }
        for (int i = 0; i < mTmpExpired.Count; i++)
        {
            mTitles.Remove(mTmpExpired[i]);
            if (CurTitle == mTmpExpired[i])
                CurTitle = 0;
        }
    }
}
