using System;
using System.Collections.Generic;

/// <summary>
/// One row of the server list. A server may listen on several ports; each connection picks one
/// of them at random.
/// </summary>
public class UEServerInfo
{
    private static Random mRandom = new Random();

    private List<ushort> mLstPort = new List<ushort>();

    public UEServerInfo(UEServerZoneInfo zone)
    {
        Parent = zone;
    }

    public UEServerZoneInfo Parent { get; private set; }
    public string ServerName { get; set; }
    public string ServerAddress { get; set; }
    public int ServerClusterId { get; set; }
    public int OrigClusterId { get; set; }
    public SERVER_STATE SevState { get; set; }
    public bool IsNew { get; set; }
    public bool Recommand { get; set; }
    public bool IsHide { get; set; }
    public bool IsInterService { get; set; }
    public bool IsResentServer { get; set; }

    /// <summary>
    /// The port field lists the ports separated by commas, e.g. "29000" or "29000,29001".
    /// False when none of them is a port number.
    /// </summary>
    public bool SetPorts(string ports)
    {
        mLstPort.Clear();
        if (string.IsNullOrEmpty(ports))
            return false;

        string[] items = ports.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; i++)
        {
            int port = 0;
            if (!int.TryParse(items[i].Trim(), out port) || port <= 0 || port > 65535)
            {
                BelraVex.UELogMan.LogError("server list: bad port " + items[i] + " of " + ServerName, BelraVex.LoggerFile.LF_DEFAULT);
                return false;
            }
            mLstPort.Add((ushort)port);
        }

        return mLstPort.Count > 0;
    }

    public ushort RadomPort()
    {
        if (mLstPort.Count == 0)
            return 0;
        lock (mRandom)
        {
            return mLstPort[mRandom.Next(mLstPort.Count)];
        }
    }
}
