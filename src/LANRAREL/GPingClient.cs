/*
 * A second singleton Manager with the same callback, Connect and ConnectTo shape as the link
 * client. Its session hooks, Update, Disconnect and OnRecvProtocol do no work, and Connect returns
 * false without opening anything. Only ConnectTo opens a client IO, passing this instance, and it
 * returns false when the IO is null or construction throws.
 */
using UnityEngine;
using System;
using LANRAREL.IO;
using LANRAREL.Common;
using LANRAREL.Common.Security;

using System.Net.Sockets;

namespace LANRAREL 
{
	///
	/// 连接服务器的管理类。
	///
	public class GPingClient : Manager 
	{
		public delegate int IOCallback(Session session, int evt);

		private static readonly GPingClient mInstance = new GPingClient();
		private object mLocker = null;
		private IOCallback mCallback = null;
		
		public GPingClient()
		{
			mLocker = new object();
		}
		
		/// 
		/// 指定一个接口，回调时作为参数传递过去。
		/// 
		/// 接口实例。
		public void Attach(IOCallback callback) 
		{ 
			mCallback = callback; 
		}
		
		///
		/// 删除关联的回调接口。
		///
		public void Detach() 
		{
			mCallback = null; 
		}
		
		protected internal override void OnAddSession(Session session)
		{
			lock (mLocker)
			{
				
			}
		}
		
		protected internal override void OnDelSession(Session session)
		{
			lock (mLocker)
			{
							
			}
		}
		
		protected internal override void OnAbortSession(Session session)
		{
			lock (mLocker)
			{
				
			}
		}
		
		public override string Identification() 
		{ 
			return ("GLinkClient"); 
		}

		public override void Update() 
		{
		}
		
		public void Disconnect()
		{
		
		}
		
		/// <summary>
		/// Takes the lock but always returns false.
		/// </summary>
		public bool Connect(string host, ushort port)
		{
			lock (mLocker)
			{		
			
			}		
			return false;
		}
		
		/// <summary>
		/// Unlike the link client, this does not check the net session's validity.
		/// </summary>
		public bool ConnectTo(string host, ushort port)
		{
			try
			{
				HostName = host;
				Port = port;
				ActiveIO io = Protocol.Client(this);
				if (io == null)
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
		
		public override void OnRecvProtocol(Session session, Protocol protocol)
		{
			if (protocol == null)
				return;
		}

		public static GPingClient GetInstance()
		{
			return mInstance;
		}
	}
}
