/*
 * Turns received bytes into protocols and queued protocols back into bytes. On receive, decoded
 * input is appended to the Stream ism, Protocol.Decode is called until it returns null, and each
 * result is dispatched as a Task. On send, encoded protocols queued in os move into the output
 * buffer as long as the state's time policy holds. State decides which protocol types are accepted
 * and how long the watchdog may run without a reset before the session is closed. A Session built
 * from a Manager is the template that Clone copies for each connection, and only the clones get
 * ism and os.
 */
using System;
using System.Net;
using System.Collections.Generic;

using LANRAREL.Common;
using LANRAREL.Common.Security;

namespace LANRAREL.IO
{

    public sealed class Session : NetSession
    {
        private State state;
        internal Manager manager;

        private Stream ism;
        private LinkedList<OctetsStream> os;

        /// <summary>
        /// A static flag shared by all sessions: Send sets it, and Task clears it after processing
        /// a protocol.
        /// </summary>
        internal static bool need_wakeup = false;

        /// <summary>
        /// Reset on open, on every receive and after each non-empty send pass; its elapsed time
        /// feeds the state's time policy.
        /// </summary>
        private WatchDog timer;
        //最近接收数据的时间
        private long timestamp;


        public Session(Manager m)
        {
            manager = m;
            state = m.GetInitState();
            timer = new WatchDog();
        }

        private Session(int isize, int osize, int ssize, Security ise, Security ose) :
            base(isize, osize, ssize, ise, ose)
        {
        }
        /// <summary>
        /// The copy gets the same buffer capacities, cloned codecs, a copy of the state's accepted
        /// types and timeout, a fresh stream, queue and watchdog, and the same manager. If anything
        /// fails, the error is logged and null is returned.
        /// </summary>
        public override object Clone()
        {
            try
            {
                Session session = new Session(ibuffer.capacity(), obuffer.capacity(), isecbuf.capacity(), isec, osec);
                session.state = new State(state);
                session.ism = new Stream(session);
                session.os = new LinkedList<OctetsStream>();
                session.timer = new WatchDog();
                session.manager = manager;
                return session;
            }
            catch (Exception e)
            {
                BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
            }
            return null;
        }
        public override string Identification()
        {
            return manager.Identification();
        }
        public override IPEndPoint OnCheckAddress(IPEndPoint sa)
        {
            return manager.OnCheckAddress(sa);
        }

        /// <summary>
        /// Called from the StreamIO constructor when the connection is wrapped.
        /// </summary>
        internal override void OnOpen()
        {
            timer.Reset();
            manager.AddSession(this);
        }
        internal override void OnClose()
        {
            manager.DelSession(this);
        }

        public override void OnAbort()
        {
            manager.AbortSession(this);
        }

        public long getTimestamp()
        {
            return this.timestamp;
        }

        /// <summary>
        /// Runs on the poll thread inside StreamIO.UpdateEvent, under ilock. Input moves ibuffer
        /// into isecbuf; those bytes are appended to ism and isecbuf is cleared, so ism keeps any
        /// incomplete frame until the next call. A ProtocolException from a policy or unmarshal
        /// failure closes the session.
        /// </summary>
        internal override void OnRecv()
        {
            timestamp = WatchDog.GetTime();
            timer.Reset();
            //decode must process complete
            Octets input = Input();
            ism.insert(ism.size(), input);
            input.clear();

            try
            {
                Protocol prtcl = null;
                // Each decoded protocol is processed later on the thread pool, not on the poll
                // thread.
                while ((prtcl = Protocol.Decode(ism)) != null)
                    Task.Dispatch(manager, this, prtcl);
            }
            catch (ProtocolException)
            {
                BelraVex.UELogMan.LogError("Session OnRecv Exception!", BelraVex.LoggerFile.LF_DEFAULT);
                Close();
            }
        }
        /// <summary>
        /// If the timeout is negative or elapsed is below it, queued packets move into obuffer in
        /// order until one does not fit; that packet and the ones after it wait for a later call.
        /// Otherwise the session is closed: with a timeout of 30 and an elapsed time of 31, it
        /// closes.
        /// </summary>
        internal override void OnSend()
        {
            long elapsed = timer.Elapse();
            if (state.TimePolicy(elapsed))
            {
                lock (ilock)
                {
                    if (os.Count != 0)
                    {
                        do
                        {
                            OctetsStream o = os.First.Value;
                            if (!Output(o))
                                break;
                            os.RemoveFirst();
                        } while (os.Count != 0);
                        timer.Reset();
                    }
                }
            }
            else
            {
                BelraVex.UELogMan.LogError("Session OnSend Error, elapse_sec:" + elapsed, BelraVex.LoggerFile.LF_DEFAULT);
                Close();
            }
        }
        /// <summary>
        /// True only when obuffer is empty and nothing is queued.
        /// </summary>
        internal override bool NoMoreData()
        {
            return obuffer.size() == 0 && os.Count == 0;
        }

        /// <summary>
        /// Encodes the protocol under ilock and queues it only if its SizePolicy accepts the
        /// encoded length; otherwise nothing is queued and false is returned.
        /// </summary>
        internal bool Send(Protocol protocol)
        {
            bool wakeup = os.Count == 0;
            lock (ilock)
            {
                OctetsStream p = new OctetsStream();
                protocol.Encode(p);
                if (protocol.SizePolicy(p.size()))
                {
                    os.AddLast(p);
                    if (wakeup)
                        wakeup = false;
                    need_wakeup = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Protocol.Decode checks this before reading any frame body.
        /// </summary>
        internal bool StatePolicy(int type)
        {
            return state.TypePolicy(type);
        }
        internal void ChangeState(State newState)
        {
            lock (ilock)
            {
                state = newState;
            }
        }

        public string GetHostName()
        {
            return manager.HostName;
        }

        public int GetPort()
        {
            return manager.Port;
        }

        public State GetCurState()
        {
            return state;
        }

    }

    /// <summary>
    /// Per-session policy: the set of protocol type numbers that are accepted, plus the timeout
    /// that OnSend checks.
    /// </summary>
    public sealed class State
    {
        private long timeoutSeconds;
        private HashSet<int> prtclSet = new HashSet<int>();

        /// <summary>
        /// Each element is unboxed to int, so the array must hold int values.
        /// </summary>
        public State(int timeSec, Array collection)
        {
            timeoutSeconds = timeSec;
            System.Collections.IEnumerator myEnumerator = collection.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                prtclSet.Add((int)myEnumerator.Current);
            }
        }

        /// <summary>
        /// Copies the type set and the timeout; if copying the set fails, the error is logged and
        /// the process exits with code 0.
        /// </summary>
        internal State(State _s)
        {
            try
            {
                prtclSet = new HashSet<int>(_s.prtclSet);
            }
            catch (Exception e)
            {
                BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
                Environment.Exit(0);
            }

            timeoutSeconds = _s.timeoutSeconds;
        }

        internal bool TypePolicy(int type)
        {
            return prtclSet.Contains(type);
        }

        /// <summary>
        /// A negative timeout turns the check off. Otherwise elapsed must be strictly below the
        /// timeout, e.g. a timeout of 10 allows 9 but not 10.
        /// </summary>
        internal bool TimePolicy(long elapsSeconds)
        {
            return timeoutSeconds < 0 || (elapsSeconds < timeoutSeconds);
        }
    }
}
