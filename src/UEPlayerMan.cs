using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the other players in sight by id, makes and re-inits them from the server's player info
/// and ticks them. A lookup by the host's id gives the host player.
/// </summary>
public class UEPlayerMan : UEManager
{
    // A dying team mate this near can be cured.
    private const float CURE_FRIEND_DIST = 3.0f;

    private Dictionary<long, UEElsePlayer> mPlayers = new Dictionary<long, UEElsePlayer>();
    private List<long> mTmpRemove = new List<long>();

    public UEPlayerMan(UEWorld world) : base(world)
    {
        FollowingParent = new GameObject("FOLLOWINGS");
        ServantParent = new GameObject("SERVANTS");
    }

    public GameObject FollowingParent { get; private set; }
    public GameObject ServantParent { get; private set; }

    public Dictionary<long, UEElsePlayer> GetPlayerDict()
    {
        return mPlayers;
    }

    public Dictionary<long, UEElsePlayer> GetMapPlayer()
    {
        return mPlayers;
    }

    /// <summary>
    /// A player already in sight is inited again from info; otherwise a new one is made.
    /// </summary>
    public UEElsePlayer ElsePlayerEnter(InfoPlayer info, bool born)
    {
        UEElsePlayer player;
        if (mPlayers.TryGetValue(info.cid, out player))
        {
            player.Init(info, born, true);
            return player;
        }
        player = new UEElsePlayer(this);
        if (!player.Init(info, born, false))
        {
            player.Release();
            return null;
        }
        mPlayers[info.cid] = player;
        return player;
    }

    /// <summary>
    /// Removes the player; leaving the world also drops it from the host's interactions.
    /// </summary>
    public void ElsePlayerLeave(long cid, bool leaveWorld, bool release)
    {
        UEElsePlayer player;
        if (!mPlayers.TryGetValue(cid, out player))
            return;
        mPlayers.Remove(cid);
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.GetSelTarget() == cid)
        {
            host.UNSelectTarget();
        }
        if (release)
        {
            player.Release();
        }
    }

    public void ElsePlayerDisappear(long cid)
    {
        ElsePlayerLeave(cid, false, true);
    }

    public UEPlayer GetPlayer(long cid, uint bornStamp = 0, bool onlyAlive = false)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.CID == cid)
        {
            return (onlyAlive && host.IsDead()) ? null : host;
        }
        return GetElsePlayer(cid, bornStamp, onlyAlive);
    }

    public UEElsePlayer GetElsePlayer(long cid, uint bornStamp = 0, bool onlyAlive = false)
    {
        UEElsePlayer player;
        if (!mPlayers.TryGetValue(cid, out player))
            return null;
        if (onlyAlive && player.IsDead())
            return null;
        return player;
    }

    /// <summary>
    /// Finds the player whether alive or not.
    /// </summary>
    public UEElsePlayer SeekOutElsePlayer(long cid)
    {
        return GetElsePlayer(cid, 0, false);
    }

    /// <summary>
    /// The nearest dying team mate within reach, or null.
    /// </summary>
    public UEElsePlayer GetCanCureFriendPlayer()
    {
        UEElsePlayer best = null;
        foreach (UEElsePlayer player in mPlayers.Values)
        {
            if (!player.IsDying() || player.TeamState == UEElsePlayer.ELSEPLAYER_TEAMSTATE.INTEAM_STATE_NONE)
                continue;
            if (player.DistToHost > CURE_FRIEND_DIST)
                continue;
            if (best == null || player.DistToHost < best.DistToHost)
                best = player;
        }
        return best;
    }

    public override void Tick(uint deltime)
    {
        foreach (UEElsePlayer player in mPlayers.Values)
        {
            player.Tick(deltime);
        }
    }

    public override bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        bool hit = false;
        foreach (UEElsePlayer player in mPlayers.Values)
        {
            if (player.RayTrace(traceInfo))
                hit = true;
        }
        return hit;
    }

    public override bool OnLeaveWorld()
    {
        mTmpRemove.Clear();
        mTmpRemove.AddRange(mPlayers.Keys);
        for (int i = 0; i < mTmpRemove.Count; i++)
        {
            ElsePlayerLeave(mTmpRemove[i], true, true);
        }
        return true;
    }
}
