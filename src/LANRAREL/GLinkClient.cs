/*
 * Keeps one client session to the server and moves it through CLOSED, CONNECTING and KEEPING,
 * reporting session events to one attached IOCallback. Connect sets CONNECTING and opens the
 * socket through ConnectTo, and ChangeState moves to KEEPING when the session reaches a
 * role-select or data-exchange state. After the login handshake derives the stream keys and sets
 * OutKeyUpdated, Update sends ping and keep-alive probes. OnRecvProtocol turns their replies into
 * ping figures and hands every other protocol to the game session, holding protocols back until
 * that session exists. A single lock object guards the session hooks, Connect and Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANRAREL.IO;
using LANRAREL.Common;
using LANRAREL.Common.Security;

using System.Net.Sockets;

namespace LANRAREL 
{
	///
	/// 连接服务器的管理类。
	///
	public class GLinkClient : Manager 
	{
		/// <summary>
		/// Goes CLOSED to CONNECTING in Connect, CONNECTING to KEEPING in ChangeState, and back to
		/// CLOSED in OnDelSession or when Disconnect forces it.
		/// </summary>
		public enum LinkState
		{
			CLOSED,		// 未连接到服务器。
			CONNECTING,	// 正在尝试连接到服务器。
			KEEPING		// 连接到了服务器，并且可以接收协议。
		};

		/// <summary>
		/// The evt argument is one of the LanraRelDef EVENT_ constants; this class passes only
		/// ADDSESSION, DELSESSION and ABORTSESSION.
		/// </summary>
		public delegate int IOCallback(Session session, int evt);

		/// <summary>
		/// Protocol type ids that OnRecvProtocol matches to read the keep-alive and ping replies.
		/// </summary>
		private const int PROTOCOL_KEEPALIVE_RE = 97;
		private const int PROTOCOL_PING_RE = 116;

		private static readonly GLinkClient instance = new GLinkClient();

        public static GLinkClient GetInstance()
		{
			return instance;
		}
				
		private object	_locker;

		private IOCallback	_callback;
		
		private UEGame mGame;

		public LinkState linkState { get;set; }

		/// <summary>
		/// Last keep-alive round trip in milliseconds, computed as _lastRecv minus _lastSend.
		/// </summary>
		private uint _ping;
		private uint _lastSend; 
		private uint _lastRecv;

		/// <summary>
		/// Counts Update calls, so that a keep-alive goes out on calls 0, 15, 30 and so on.
		/// </summary>
		private long _aliveCnt;

		/// <summary>
		/// Holds the login response made by SetupResponse, which SetupKeyExchange then uses as the
		/// HMAC key for both stream keys.
		/// </summary>
		private Octets	_nonce;
		public bool OutKeyUpdated { get;set; }

		public int idZone { get;set; }

		/// <summary>
		/// Protocols that arrived before a game session existed, kept in arrival order.
		/// </summary>
		private List<Protocol> _delayedProtocolList;
		
		public Session session { get; private set; }

		public GLinkClient()
		{
			_ping = 100;
			_callback = null;
			linkState = LinkState.CLOSED;
			_locker = new object();
			_delayedProtocolList = new List<Protocol>();
			_nonce = new Octets();
			OutKeyUpdated = false;
			WatchDog.Attach(this);
		}

		/// 
		/// 指定一个接口，回调时作为参数传递过去。
		/// 
		/// 接口实例。
		public void Attach(IOCallback callback) 
		{ 
			_callback = callback; 
		}

		///
		/// 删除关联的回调接口。
		///
		public void Detach() 
		{
			_callback = null; 
		}

		/// <summary>
		/// Reports the new session only while CONNECTING, so a session added in any other state is
		/// stored but not announced.
		/// </summary>
		protected internal override void OnAddSession(Session session)
		{
			lock (_locker)
			{
				BelraVex.UELogMan.LogMsg("GLinkClient::OnAddSession", BelraVex.LoggerFile.LF_DEFAULT);
				this.session = session;
				if (_callback != null && linkState == LinkState.CONNECTING)
					_callback(session, LanraRelDef.EVENT_ADDSESSION);
			}
		}

		protected internal override void OnDelSession(Session session)
		{
			lock (_locker)
			{
				// Ignores a stale session so that closing an old connection cannot clear a newer
				// one.
				if (session != this.session)
				{
					BelraVex.UELogMan.LogMsg("OnDelSession session != this.session", BelraVex.LoggerFile.LF_DEFAULT);
					return;
				}
				if (this.session != null)
				{
					BelraVex.UELogMan.LogMsg("GLinkClient::OnDelSession " + this.session.getPeerAddress().ToString(), BelraVex.LoggerFile.LF_DEFAULT);
				}
				this.session = null;
				linkState = LinkState.CLOSED;
				// Stops Update's probes until a new key exchange sets the flag again.
				OutKeyUpdated = false;

				// A session closed manually is not reported to the callback.
				if (_callback != null && !session.isCloseManually)
					_callback(session, LanraRelDef.EVENT_DELSESSION);
			}
		}

		protected internal override void OnAbortSession(Session session)
		{
			lock (_locker)
			{
				if (this.session != null)
				{
					BelraVex.UELogMan.LogMsg("GLinkClient::OnAbortSession " + this.session.getPeerAddress().ToString(), BelraVex.LoggerFile.LF_DEFAULT);
				}
				this.session = null;
				// An abort is reported only once the link reached KEEPING; a failed connect
				// attempt stays silent here.
				if (_callback != null && linkState == LinkState.KEEPING)
					_callback(session, LanraRelDef.EVENT_ABORTSESSION);
			}
		}

		public override string Identification() 
		{ 
			return ("GLinkClient"); 
		}

		private const long DISCONNECT_TIMEOUT_MS = 30000;

		/// <summary>
		/// Sends a PingCounter stamped with the current time on every call, and a KeepAlive on
		/// every fifteenth call, but only once outgoing keys are set and the link is not CLOSED.
		/// </summary>
		public override void Update() 
		{
			lock (_locker)
            {
				if (OutKeyUpdated)
				{
					if (linkState == LinkState.KEEPING || linkState == LinkState.CONNECTING)
					{
						PingCounter pingCounter	= new PingCounter();
						pingCounter.counter	= (float)(UETimeUtil.GetMilliSecond());
						Send(session, pingCounter);
					}
				}

				if (OutKeyUpdated)
				{
					if (linkState == LinkState.KEEPING || linkState == LinkState.CONNECTING)
					{
						if (_aliveCnt%15 == 0)
						{
							// The send time is recorded so the KEEPALIVE_RE reply can yield the
							// round trip.
							_lastSend = UETimeUtil.GetMilliSecond();
							KeepAlive protocol = new KeepAlive();
							Send(session, protocol);
						}
					}
				}
				_aliveCnt++;
			}
		}

		/// <summary>
		/// Closes the session, then polls every 100 ms until OnDelSession sets CLOSED or more than
		/// 5000 ms have passed, and after a timeout forces CLOSED itself.
		/// </summary>
		public void Disconnect()
		{
			if(session == null)
			{
				return;
			}

			CloseSession(session);
			// wait socket close;
			long _cur = (long)((float)UETimeUtil.GetMilliSecond()+0.5f);
			long delay = 0;
			do 
			{
				System.Threading.Thread.Sleep(100);
				delay = (long)((float)UETimeUtil.GetMilliSecond()+0.5f) - _cur;
				if(delay > 5000)
				{
					break;
				}
			} while (linkState != LinkState.CLOSED);
			
			if(linkState != LinkState.CLOSED)
			{
				linkState = LinkState.CLOSED;
				BelraVex.UELogMan.LogError("ssssssssssssssssssssss Disconnect and linkState != LinkState.CLOSED", BelraVex.LoggerFile.LF_DEFAULT);
			}
		}

		public bool Connect(string host, ushort port)
		{
			lock (_locker)
			{		
				// CONNECTING must be set before the socket opens, because OnAddSession only calls
				// back in that state.
				session = null;		
				linkState = LinkState.CONNECTING;
				return ConnectTo(host, port);
			}		
		}

		public bool ConnectTo(string host, ushort port)
		{
			try
			{
				HostName = host;
				Port = port;
				// The singleton, not this object, is registered as the manager of the new client
				// IO.
				ActiveIO io = Protocol.Client(GLinkClient.GetInstance());
				if (io == null || io.IsNetSessionValid() == false)
				{
					return false;
				}
				
				PollIO.Init();
			}
			catch (Exception e)
			{
				BelraVex.UELogMan.LogMsg(e.Message.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
				return false;
			}
			return true;
		}

		public override bool ChangeState(Session session, State newState)
		{
			// Reaching either of these session states counts as connected, but only a CONNECTING
			// link is promoted.
			if (newState == StateDef.State_SelectRoleClient || newState == StateDef.State_DataExchgClient)
			{
				if (linkState == LinkState.CONNECTING)
				{
					linkState = LinkState.KEEPING;
				}
			}
			return base.ChangeState(session, newState);
		}

		public bool SendProtocol(Protocol protocol)
		{
			if (session == null)
			{
				return false;
			}
			
			// Send proctol to server.
			if (!Send(session, protocol))
			{
				BelraVex.UELogMan.LogMsg("Protocol Send Error: " + protocol.getProtocolType().ToString(), BelraVex.LoggerFile.LF_DEFAULT);			
				return false;
			}
			return true;
		}

		public override void OnRecvProtocol(Session session, Protocol protocol)
		{
			if (protocol == null)
				return;
			
			if (session != this.session)
				return;

			// Protocols from a session other than the current one were dropped above.
			int type = protocol.getProtocolType();
			if (type == PROTOCOL_KEEPALIVE_RE)
			{
				_lastRecv = UETimeUtil.GetMilliSecond();
				// Unsigned subtraction; e.g. sent at 1000 and received at 1040 gives a ping of 40.
				_ping = _lastRecv - _lastSend;
			}
			else if (type == PROTOCOL_PING_RE)
			{ 
				_lastRecv = UETimeUtil.GetMilliSecond();
				PingCounter ping = protocol as PingCounter;
				UEGame game = UEGlobal.GetGame();
				if (ping != null && game != null && ping != null)
				{	
					// The counter is the send time stamped by Update, so this adds the round trip
					// to the game's ping record.
					game.LocalInfo.AddPing(_lastRecv - ping.counter);
				}
			}
			else
			{
				UESession game = null;
				if(UEMainFrame.Get() != null)
				{
					UEGame tempGame = UEMainFrame.Get().Game;
					if(tempGame != null)
					{
						game = tempGame.GameSession;
					}
				}
				if(game != null)
				{
					if (_delayedProtocolList != null)
					{
						if(_delayedProtocolList.Count > 0)
						{
							// Buffered protocols are delivered first so the game sees everything
							// in arrival order; e.g. two held protocols go before the third one
							// that just came in.
							for (int i = 0; i < _delayedProtocolList.Count; i++)
							{
								game.AddNewProtocol(_delayedProtocolList[i]);
							}
							_delayedProtocolList.Clear();
						}
						game.AddNewProtocol(protocol);
					}
				}
				else
				{
					// No game session yet, so the protocol waits for the next delivery.
					_delayedProtocolList.Add(protocol);
				}
			}
		}

        /// <summary>
        /// Hashes name then password with MD5, uses that digest as the HMAC-MD5 key over the server
        /// nonce, and writes the result into res.response, also keeping it in _nonce.
        /// </summary>
        public void SetupResponse(ref Response res, Octets name, Octets pwd, Octets nonce)
        {
            nonce.dump();
            MD5Hash setup = new MD5Hash();
            HMAC_MD5Hash h = new HMAC_MD5Hash();
            Octets result = new Octets();
            setup.Update(name);
            setup.Update(pwd);
            result = setup.Final(result);
            h.SetParameter(result);
            h.Update(nonce);
            res.response = h.Final(res.response);

            res.accountname = new Octets(name);
            _nonce = res.response;
        }

        /// <summary>
        /// HMAC-MD5 keyed by pwd over nonce, written into key.
        /// </summary>
        private Octets GenerateKey(Octets pwd, Octets nonce, Octets key)
		{
			HMAC_MD5Hash setup = new HMAC_MD5Hash();
			setup.SetParameter(pwd);
			setup.Update(nonce);
			return setup.Final(key);
		}
		
		/// <summary>
		/// Derives the outgoing and incoming keys from the stored response and the exchange nonce,
		/// installs them on the session, and sets OutKeyUpdated so that Update starts probing.
		/// </summary>
		public void SetupKeyExchange(ref KeyExchange kexg, ref Octets osKey, ref Octets isKey)
        {
			Octets temp = new Octets();
			osKey = GenerateKey(_nonce, kexg.nonce, temp);
			SetOSecurity(session, "ARCFOURSECURITY", osKey);

			LANRAREL.Common.Security.Random random = new LANRAREL.Common.Security.Random();
            random.Update(kexg.nonce.resize(16));

            temp = new Octets();
			isKey = GenerateKey(_nonce, kexg.nonce, temp);
			SetISecurity(session, "DECOMPRESSARCFOURSECURITY", isKey);

			OutKeyUpdated = true;
		}

		/// <summary>
		/// These two reuse the keys kept on the login object instead of deriving new ones; only the
		/// outgoing one sets OutKeyUpdated.
		/// </summary>
		public void SetOutKeyExchange()
		{
			SetOSecurity(session, "ARCFOURSECURITY", UELogin.Get().osKey);
			OutKeyUpdated = true;
		}

		public void SetInKeyExchange()
		{
			SetISecurity(session, "DECOMPRESSARCFOURSECURITY", UELogin.Get().isKey);
		}

	}
}
