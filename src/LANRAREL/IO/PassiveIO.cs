/*
 * Manages a listening socket. On every poll cycle it asks for read readiness. When a connection is
 * ready, it accepts it, clones its template session for it and registers a new StreamIO, so every
 * accepted session starts from the template's settings. Once the template session is flagged
 * closing, the next update closes the listening socket and reports POLLCLOSE, and the poller drops
 * it.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace LANRAREL.IO
{

    /// <summary>
    /// 被动方IO的建立
    /// </summary>
    public class PassiveIO : PollIO
    {

        private NetSession assoc_session;
        private Type type;

        /// <summary>
        /// The passed session becomes the template for accepted connections and is initialised only
        /// here.
        /// </summary>
        private PassiveIO(Socket ssc, NetSession session, Type t) : base(ssc)
        {
            type = t;
            assoc_session = session;
            assoc_session.InitSession();
        }
        protected override uint UpdateEvent()
        {
            uint events = 0;
            // closed is set only if the socket close succeeds, but POLLCLOSE is reported either
            // way.
            if (assoc_session.closing)
            {
                try
                {
                    channel.Close();
                    assoc_session.closed = true;
                }
                catch (Exception)
                {
                }
                PollEvent.AddEvent(ref events, PollEvent.POLLCLOSE);
                return events;
            }

            // always listen to accept
            PollEvent.AddEvent(ref events, PollEvent.POLLIN);
            return events;
        }

        internal override void PollIn()
        {
            // accept new connections
            if (type == Type.STREAM)
            {
                try
                {
                    // The socket is nonblocking, so Accept can throw when no connection is
                    // pending; any failure is logged and the cycle goes on.
                    Socket sc = channel.Accept();
                    NetSession netSession = (NetSession)assoc_session.Clone();
                    //设主动连接方的地址
                    netSession.setPeerAddress((IPEndPoint)sc.RemoteEndPoint);
                    // register only queues the StreamIO; it joins the polled set at the start of
                    // the next Poll.
                    PollIO.register(new StreamIO(sc, netSession));
                }
                catch (Exception e)
                {
                    BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
                    BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
                }
            }
            else
            {
                // datagram 暂没实现
            }
        }

        public static PassiveIO Open(NetSession assoc_session)
        {
            return null;
        }

        private enum Type
        {
            STREAM = 0,
            DGRAM = 1,
        }

    }
}
