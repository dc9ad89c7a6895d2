using System.Collections.Generic;

/// <summary>
/// The show players by their id, made on demand; a change of the host's equipment or skin marks
/// the ones that show the host as needing a reload.
/// </summary>
public class UEDemoPlayerMan
{
    private Dictionary<long, UEDemoPlayer> mPlayers = new Dictionary<long, UEDemoPlayer>();

    public bool HostEquipDirty { get; set; }
    public bool HostSkinDirty { get; set; }

    public UEDemoPlayer GetDemoPlayer(int pid)
    {
        UEDemoPlayer player;
        mPlayers.TryGetValue(pid, out player);
        return player;
    }

    /// <summary>
    /// Makes the show player info.pid looks like, dropping the one it replaces.
    /// </summary>
    public UEDemoPlayer CreateDemoPlayer(DemoPlayerInfo info)
    {
        UEDemoPlayer old;
        if (mPlayers.TryGetValue(info.pid, out old))
        {
            old.Release();
            mPlayers.Remove(info.pid);
        }
        UEDemoPlayer player = new UEDemoPlayer(null);
        if (!player.Init(info))
        {
            player.Release();
            return null;
        }
        mPlayers[info.pid] = player;
        return player;
    }
}
