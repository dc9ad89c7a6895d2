/*
 * Base for a network session manager: it keeps the set of live sessions and wraps its add, delete
 * and abort callbacks so that any exception they throw is logged instead of propagated. Security
 * changes, sends, closes and state changes are allowed only for sessions in that set and return
 * false otherwise. A session joins in AddSession and leaves only in DelSession. Protocol-type
 * policy queries are answered from the prototypes registered with Protocol.
 */
using System;
using System.Net;
using LANRAREL.Common;

namespace LANRAREL.IO
{
    /*! \brief 网络会话管理器接口类
     *
     * 管理网络会话生周期成、收发网络命令
     */
    public abstract class Manager : LANRAREL.Common.WatchDog.Observer
    {
        //! 协议处理器所属的逻辑状态, 即 HandlerStub.LogicState 的位
        public enum HandlerList
        {
            Session = PrtclState.LOGIN,
            Game = PrtclState.GAME,
            /// <summary>
            /// None combines both state bits rather than meaning no bits.
            /// </summary>
            None = PrtclState.LOGIN | PrtclState.GAME,
        }

        public string HostName { get; set; }

        public int Port { get; set; }
        //! 当有会话建立时被调用
        protected internal abstract void OnAddSession(Session session);

        //! 会话正常执行完毕被调用
        protected internal abstract void OnDelSession(Session session);

        //! 当有会话异常断开时被调用
        protected internal virtual void OnAbortSession(Session session) { }

        /// <summary>
        /// Written under ilock in AddSession and DelSession; every gated call checks membership
        /// here first.
        /// </summary>
        System.Collections.Generic.HashSet<Session> set = new System.Collections.Generic.HashSet<Session>();
		public abstract string Identification();

		private object ilock = new object();
        internal void AddSession(Session session)
        {
			// The session is added before OnAddSession runs, so the callback can already use Send
			// or ChangeState on it.
			lock (ilock) { set.Add(session); }
            try { OnAddSession(session); }
            catch (System.Exception ex)
            {
				BelraVex.UELogMan.LogError(ex.Message, BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(ex.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
            }
        }

        internal void DelSession(Session session)
        {
            try { OnDelSession(session); }
            catch (System.Exception ex)
            {
				BelraVex.UELogMan.LogError(ex.Message, BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(ex.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
            }
			// The session is removed only after OnDelSession, so the callback can still send
			// through this manager.
			lock (ilock) { set.Remove(session); }
        }

        internal void AbortSession(Session session)
        {
            // Abort does not remove the session from the set; only DelSession does.
            try { OnAbortSession(session); }
            catch (System.Exception ex)
            {
				BelraVex.UELogMan.LogError(ex.Message, BelraVex.LoggerFile.LF_DEFAULT);
				BelraVex.UELogMan.LogError(ex.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
            }
        }

		internal bool SetISecurity(Session session, string type, Common.Octets key)
		{
			// An unknown session leaves the key unapplied and reports false.
			if (!set.Contains(session))
				return false;
			session.SetISecurity(type, key);
			return true;
		}

		internal bool SetOSecurity(Session session, string type, Common.Octets key)
		{
			if (!set.Contains(session))
				return false;
			session.SetOSecurity(type, key);
			return true;
		}

		public bool Send(Session session, Protocol protocol)
        {
            if (!set.Contains(session))
                return false;
            return session.Send(protocol);
        }

        public bool CloseSession(Session session)
        {
            if (!set.Contains(session))
                return false;
            session.CloseManually();
            return true;
        }

		public State GetInitState()
		{
			// Always the login-client state, whatever the session.
			return StateDef.State_LoginClient;
		}

        public virtual bool ChangeState(Session session, State newState)
        {
            if (!set.Contains(session))
                return false;
            session.ChangeState(newState);
            return true;
        }

        internal int PriorPolicy(int type)
        {
            Protocol p = Protocol.GetStub(type);

            // A type with no registered prototype gets priority 1.
            if (p == null)
                return 1;

            return p.PriorPolicy();
        }

        internal bool InputPolicy(int type, int size)
        {
            Protocol p = Protocol.GetStub(type);

            // Input is accepted for a registered type whose size policy allows the size.
            if (p == null)
                return false;

            return p.SizePolicy(size);
        }

        protected internal virtual IPEndPoint OnCheckAddress(IPEndPoint sa)
        {
            // The default passes the address through unchanged; overrides may substitute or filter
            // it.
            return sa;
        }

        public virtual void OnRecvProtocol(Session session, Protocol protocol)
        {

        }
	}
}
