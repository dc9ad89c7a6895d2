// Stands in for the game server: listens on 127.0.0.1 and runs a GSLink for each client.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LANRAREL;

public class GSServer
{
    private readonly GSStore mStore;
    private readonly GSTemplates mTemplates;
    private TcpListener mListener;
    private Thread mThread;
    private readonly List<GSLink> mLinks = new List<GSLink>();

    public GSServer(string statePath)
    {
        ProtocolList.RegisterProtocols();
        mStore = GSStore.Load(statePath);
        mTemplates = GSTemplates.Load();
    }

    public GSStore Store
    {
        get { return mStore; }
    }

    public GSTemplates Templates
    {
        get { return mTemplates; }
    }

    // The server's clock runs this many seconds ahead of the time of day.
    public int Ahead;

    // The server's time, in seconds.
    public int Now()
    {
        return UETimeUtil.GetTime() + Ahead;
    }

    // The links of the roles in the world.
    public List<GSLink> InWorld()
    {
        lock (mLinks)
        {
            return mLinks.FindAll(l => !l.Closed && l.InWorld);
        }
    }

    // Sends to every role in the world, as the server tells all players of a world red packet.
    public void Broadcast(Protocol p)
    {
        foreach (GSLink link in InWorld())
        {
            link.Send(p);
        }
    }

    // The link of a role in the world; null while he is not in it.
    public GSLink FindLink(long roleid)
    {
        return InWorld().Find(l => l.Role.id == roleid);
    }

    // The links of those of the roles who are in the world.
    public List<GSLink> LinksOf(IEnumerable<long> roles)
    {
        List<GSLink> links = new List<GSLink>();
        foreach (long id in roles)
        {
            GSLink link = FindLink(id);
            if (link != null)
            {
                links.Add(link);
            }
        }
        return links;
    }

    // Sends to those of the roles who are in the world.
    public void SendTo(IEnumerable<long> roles, Protocol p)
    {
        foreach (GSLink link in LinksOf(roles))
        {
            link.Send(p);
        }
    }

    // Port 0 takes a free port; the port listened on is returned.
    public int Start(int port)
    {
        mListener = new TcpListener(IPAddress.Loopback, port);
        mListener.Start();
        mThread = new Thread(Accept);
        mThread.IsBackground = true;
        mThread.Start();
        return ((IPEndPoint)mListener.LocalEndpoint).Port;
    }

    // Stops listening and closes the links that are still open.
    public void Stop()
    {
        mListener.Stop();
        lock (mLinks)
        {
            foreach (GSLink link in mLinks)
            {
                link.Close();
            }
            mLinks.Clear();
        }
        mStore.Save();
    }

    private void Accept()
    {
        try
        {
            while (true)
            {
                Socket socket = mListener.AcceptSocket();
                GSLink link = new GSLink(socket, this);
                lock (mLinks)
                {
                    mLinks.RemoveAll(l => l.Closed);
                    mLinks.Add(link);
                }
                Thread t = new Thread(link.Run);
                t.IsBackground = true;
                t.Start();
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }
}
