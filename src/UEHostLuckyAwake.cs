/*
 * Keeps one AwakeInfo per lucky id in a list searched front to back. AddAwakeInfo creates or
 * overwrites both star and advance, while StarUp and Advance each set one value and, for an id not
 * yet known, add it with the other value at 0.
 */
using System.Collections.Generic;

/// <summary>
/// The host's awakenings by lucky id: each gets stars and advances as the server answers.
/// </summary>
public class UEHostLuckyAwake
{
    /// <summary>
    /// AwakeInfoList hands out this list itself, so callers see later changes and can alter it.
    /// </summary>
    private readonly List<AwakeInfo> mInfos = new List<AwakeInfo>();

    public List<AwakeInfo> AwakeInfoList()
    {
        return mInfos;
    }

    public AwakeInfo GetAwakeInfoByID(int luckyId)
    {
        return mInfos.Find(delegate(AwakeInfo a) { return a.luckyId == luckyId; });
    }

    public void AddAwakeInfo(int luckyId, int star, int advance)
    {
        AwakeInfo info = GetAwakeInfoByID(luckyId);
        if (info == null)
        {
            info = new AwakeInfo();
            info.luckyId = luckyId;
            mInfos.Add(info);
        }
        info.star = star;
        info.advance = advance;
    }

    public void StarUp(int luckyId, int star)
    {
        AwakeInfo info = GetAwakeInfoByID(luckyId);
        if (info != null)
            info.star = star;
        else
            AddAwakeInfo(luckyId, star, 0);
    }

    public void Advance(int luckyId, int advance)
    {
        AwakeInfo info = GetAwakeInfoByID(luckyId);
        if (info != null)
            info.advance = advance;
        else
            AddAwakeInfo(luckyId, 0, advance);
    }
}
