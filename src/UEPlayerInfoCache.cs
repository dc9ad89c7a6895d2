using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// What the host has learnt of players not in sight: their brief info and their names, by id.
/// A name not known yet can be asked of the server.
/// </summary>
public class UEPlayerInfoCache
{
    private Dictionary<long, UEPlayerInfo> mInfos = new Dictionary<long, UEPlayerInfo>();
    private Dictionary<long, string> mNames = new Dictionary<long, string>();

    public void CachePlayerInfo(ElsePlayerBaseInfo info)
    {
        if (info == null)
            return;
        UEPlayerInfo cached = new UEPlayerInfo();
        cached.roleid = info.id;
        cached.name = info.name == null ? null : info.name.getString("UNICODE");
        cached.gender = info.gender;
        cached.prof = info.prof;
        cached.branch = info.branch;
        mInfos[info.id] = cached;
        CachePlayerName(info.id, info.name == null ? null : info.name.getString("UNICODE"), true);
    }

    public void CachePlayerInfo(LANRAREL.GetPlayerBriefInfo_Re re)
    {
        if (re == null || re.playerlist == null)
            return;
        for (int i = 0; i < re.playerlist.Count; i++)
        {
            PlayerBriefInfo brief = re.playerlist[i];
            mInfos[brief.roleid] = UEPlayerInfo.FromBrief(brief);
            CachePlayerName(brief.roleid, brief.name == null ? null : brief.name.getString("UNICODE"), true);
        }
    }

    public UEPlayerInfo GetPlayerInfo(long id)
    {
        UEPlayerInfo info;
        mInfos.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// Keeps the name; without overwrite a name already known stays.
    /// </summary>
    public void CachePlayerName(long id, string name, bool overwrite = true)
    {
        if (string.IsNullOrEmpty(name))
            return;
        if (!overwrite && mNames.ContainsKey(id))
            return;
        mNames[id] = name;
    }

    /// <summary>
    /// The known name, or null; with autoGen an unknown name is asked of the server.
    /// </summary>
    public string GetPlayerName(long id, bool autoGen)
    {
        string name;
        if (mNames.TryGetValue(id, out name))
            return name;
        if (autoGen)
        {
            UESession session = UEGlobal.GetSession();
            if (session != null)
            {
                session.RequestPlayerBriefInfo(id);
            }
        }
        return null;
    }
}
