/*
 * Opens a TCP connection to a game server through the system HTTP proxy and returns false when no
 * proxy applies or the tunnel fails. It asks HttpClient.DefaultProxy for the proxy of an http URI
 * built from host and port. It then connects to that proxy with ten-second timeouts, sends a
 * CONNECT request and reads the reply header one byte at a time. On status 200 the timeouts are
 * lifted and the client is handed back; otherwise the client is closed and the error logged.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Reaches a game server through the system's HTTP proxy with a CONNECT tunnel.
/// </summary>
public class UEProxyServer
{
    private const int CONNECT_TIMEOUT = 10000;

    public static bool TryProxyConnect(string host, int port, out TcpClient client)
    {
        client = null;
        Uri target = new Uri("http://" + host + ":" + port + "/");
        IWebProxy proxy = HttpClient.DefaultProxy;
        if (proxy == null || proxy.IsBypassed(target))
            return false;

        Uri proxyUri = proxy.GetProxy(target);
        // GetProxy gives back the target itself when no proxy is used, so equality means a direct
        // connection.
        if (proxyUri == null || proxyUri == target)
            return false;

        TcpClient tcp = new TcpClient();
        try
        {
            tcp.ReceiveTimeout = CONNECT_TIMEOUT;
            tcp.SendTimeout = CONNECT_TIMEOUT;
            tcp.Connect(proxyUri.Host, proxyUri.Port);

            NetworkStream stream = tcp.GetStream();
            string request = "CONNECT " + host + ":" + port + " HTTP/1.1\r\nHost: " + host + ":" + port + "\r\n\r\n";
            byte[] data = Encoding.ASCII.GetBytes(request);
            stream.Write(data, 0, data.Length);

            // The answer's header ends with an empty line; the tunnel is open on status 200.
            StringBuilder header = new StringBuilder();
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                    break;
                header.Append((char)b);
            }

            // A reply line such as "HTTP/1.1 200 Connection established" has the status code as
            // its second word.
            string[] status = header.ToString().Split(' ');
            if (status.Length < 2 || status[1] != "200")
            {
                BelraVex.UELogMan.LogError("proxy refused: " + header.ToString().Trim(), BelraVex.LoggerFile.LF_DEFAULT);
                tcp.Close();
                return false;
            }

            // Zero means no timeout, so reads on the open tunnel can wait for game traffic.
            tcp.ReceiveTimeout = 0;
            tcp.SendTimeout = 0;
            client = tcp;
            return true;
        }
        catch (Exception e)
        {
            BelraVex.UELogMan.LogError("proxy connect error: " + e.Message, BelraVex.LoggerFile.LF_DEFAULT);
            tcp.Close();
            return false;
        }
    }
}
