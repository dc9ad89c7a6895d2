using System;
using System.Net;
using System.Net.Sockets;

namespace LANRAREL.IO
{
	public class ActiveIO
	{
		const int SO_SENDBUF = 65535;
		const int SO_RECVBUF = 65535;

		private NetSession assoc_session;
		private static bool _UseProxyServer;

		private enum Type
		{
			STREAM = 0,		// 流套接字
			DGRAM  = 1		// 数据报套接字
		}

		private ActiveIO(Socket ssc,IPEndPoint sa,NetSession session)
		{
			assoc_session = session;
			assoc_session.InitSession();
			try { 
				NetSession tcpSession = (NetSession)assoc_session.Clone();
				tcpSession.setPeerAddress(sa);
				PollIO.register(new StreamIO(ssc,tcpSession)); 
			} catch (SocketException e) {
				BelraVex.UELogMan.LogError(string.Format("Connect failed, error code {0}",e.ErrorCode), BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
				if (ssc != null)
					ssc.Close();
				assoc_session.OnClose();
				assoc_session = null;
			} catch (Exception e) {
				BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
				if (ssc != null)
					ssc.Close();
				assoc_session.OnClose();
				assoc_session = null;
			}
		}

		public bool IsNetSessionValid()
		{
			return (assoc_session != null);
		}

		private ActiveIO(Socket ssc, NetSession session, string hostName, int port)
		{
			assoc_session = session;
			assoc_session.InitSession();
			try
			{
				NetSession tcpSession = (NetSession)assoc_session.Clone();
				tcpSession.setPeerAddress((IPEndPoint)(ssc.RemoteEndPoint));
				PollIO.register(new StreamIO(ssc, tcpSession));
				
			}
			catch (SocketException e)
			{
				BelraVex.UELogMan.LogError(string.Format("Connect failed, error code {0}", e.ErrorCode), BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
				if (ssc != null)
					ssc.Close();
				assoc_session.OnClose();
				assoc_session = null;
			}
			catch (Exception e)
			{
				BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
				if (ssc != null)
					ssc.Close();
				assoc_session.OnClose();
				assoc_session = null;
			}
		}

		// Create a new client session which is associated with passed session
		public static ActiveIO Open(NetSession assoc_session,Manager manager)
		{
			BelraVex.UELogMan.LogMsg("ActiveIO::Open", BelraVex.LoggerFile.LF_DEFAULT);
		    if (assoc_session == null || manager == null)
				return null;

		    Socket    tmpSocket = null;
		    IPAddress[] ipAddresses = Dns.GetHostAddresses(manager.HostName);
		    Exception lastException=null;

		    Socket scV4 = null;
		    Socket scV6 = null;

		    bool first = false;

#if !CONFIG_DISABLE_PROXY
            TcpClient proxyClient = null;
            IPEndPoint mIPEndPoint = null;

            if (_UseProxyServer)
            {
                if (!UEProxyServer.TryProxyConnect(manager.HostName, manager.Port, out proxyClient))
                    return null;
                mIPEndPoint = new IPEndPoint(IPAddress.Parse(manager.HostName), manager.Port);
                return new ActiveIO(proxyClient.Client, mIPEndPoint, assoc_session);
            }
#endif

		    try
		    {
		        // We do IPV4 and IPV6 seprately as Mono on win32 doesn't do dual mode

		        // Create the client socket 

		        if (Socket.SupportsIPv4)
		        {
		            scV4 = new Socket(AddressFamily.InterNetwork,System.Net.Sockets.SocketType.Stream,System.Net.Sockets.ProtocolType.Tcp);
		        }
		    }
		    catch (System.Exception ex)
		    {
                BelraVex.UELogMan.LogMsg("Create Scoket,AddressFamily.InterNetwork e:" + ex.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
		    }

		    try
		    {
		        if (Socket.OSSupportsIPv6)
		        {
		            scV6 = new Socket(AddressFamily.InterNetworkV6, System.Net.Sockets.SocketType.Stream,System.Net.Sockets.ProtocolType.Tcp);
		        }
		    }
		    catch (System.Exception ex)
            {
                BelraVex.UELogMan.LogMsg("Create Scoket,AddressFamily.InterNetworkV6 e:" + ex.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
		    }

            // Attempt to connect to the addresses returned by DNS one by one
            foreach (IPAddress address in ipAddresses)
		    {
		        try
		        {
		            if (address.AddressFamily == AddressFamily.InterNetwork && scV4 != null)
		            {
		                scV4.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.KeepAlive, true);
		                scV4.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, SO_SENDBUF);
		                scV4.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, SO_RECVBUF);

		                scV4.Connect (address, manager.Port);
		                tmpSocket = scV4;

		                if (scV6 != null)
		                    scV6.Close();
		            }
		            else if (scV6 != null)
				    {
		                scV6.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
		                scV6.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, SO_SENDBUF);
		                scV6.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, SO_RECVBUF);

		                scV6.Connect(address, manager.Port);
		                tmpSocket = scV6;

		                if (scV4 != null)
		                    scV4.Close();
		            }
                    BelraVex.UELogMan.LogMsg("ipaddress =" + address.ToString() +" manager.Port =" + manager.Port +" AddressFamily=" + address.AddressFamily, BelraVex.LoggerFile.LF_DEFAULT);

                    first = true;
		            return new ActiveIO(tmpSocket, new IPEndPoint(address, manager.Port),assoc_session);
				} 
                catch (Exception e) 
                {
					if (e is System.Threading.ThreadAbortException || e is StackOverflowException || e is OutOfMemoryException) { 
						// Don't eat it in here when the VM is stressed.
						throw;
					}
					lastException=e;
				}
		    }

            if (!first)
            {
                if (scV6 != null)
                    scV6.Close();
                if (scV4 != null)
                    scV4.Close();
                if (lastException != null)
                    throw lastException;
            }
            return null;
        }
	}
}
