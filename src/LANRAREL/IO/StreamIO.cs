/*
 * Connects a NetSession to the poller for a connected socket. On each cycle UpdateEvent holds the
 * session lock and lets the session decode received bytes and queue output. It then asks for
 * POLLOUT while obuffer holds data, for POLLIN while ibuffer has room, and, once the session is
 * closing, closes the socket and reports POLLCLOSE. PollIn copies received bytes into ibuffer and
 * PollOut sends from obuffer. A zero-byte receive, a zero-byte send or an exception clears obuffer
 * and marks the session closing, which the next update acts on.
 */
using System;
using System.Net.Sockets;

namespace LANRAREL.IO
{
    internal class StreamIO : NetIO
    {
        private const int INPUT_BUFFER_MAX = 128 * 1024;
        private byte[] Buffer = new byte[INPUT_BUFFER_MAX];

        /// <summary>
        /// Links the session back to this object and fires OnOpen, so a Session is added to its
        /// manager as soon as it is wrapped.
        /// </summary>
        public StreamIO(Socket sc, NetSession s) : base(sc, s)
        {
            s.assoc_io = this;
            s.OnOpen();
        }

        /// <summary>
        /// Reads no more than the free space in ibuffer: with capacity 65535 and 1000 bytes
        /// buffered, at most 64535 bytes are read.
        /// </summary>
        internal override void PollIn()
        {
            try
            {
                int icapacity = session.ibuffer.capacity();
                int isize = session.ibuffer.size();
                int recvcount = this.channel.Receive(Buffer, icapacity - isize, SocketFlags.None);
                // A return of 0 means the peer closed the connection, so control falls through to
                // the closing steps.
                if (recvcount > 0)
                {
                    /*****************
                     * ibuffer 在外部已经判断过
                     * 所以不会*值得注意的是不够写，或者已经满了的情况
                    *******************/
                    session.ibuffer.insert(session.ibuffer.size(), Buffer, 0, recvcount);
                    return;
                }
                else
                {
                    BelraVex.UELogMan.LogMsg("pollin, recvcount < 0", BelraVex.LoggerFile.LF_DEFAULT);
                }
            }
            catch (Exception e)
            {
                BelraVex.UELogMan.LogError("ReceiveDataException! +ibuffer.size=" + session.ibuffer.size() + " capacity=" + session.ibuffer.capacity(), BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError(e.StackTrace,BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
            }
            session.obuffer.clear();
            session.closing = true;
            BelraVex.UELogMan.LogError("PollIn Closing!" , BelraVex.LoggerFile.LF_DEFAULT);
        }

        /// <summary>
        /// Sends as much of obuffer as the socket accepts and erases that prefix: with 5000 bytes
        /// buffered and 3000 sent, 2000 remain for the next cycle.
        /// </summary>
        internal override void PollOut()
        {
            try
            {
                int send = channel.Send(session.obuffer.array(), session.obuffer.size(), 0);
                if (send > 0)
                {
                    session.obuffer.erase(0, send);
                    return;
                }
            }
            catch (Exception e)
            {
                BelraVex.UELogMan.LogError("SendDataException!",BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
            }
            session.obuffer.clear();
            session.closing = true;
            BelraVex.UELogMan.LogError("PollOut Closing!" , BelraVex.LoggerFile.LF_DEFAULT);
        }

        /// <summary>
        /// Order matters here. Received data is handled first, and OnSend is skipped once closing
        /// is set, so a session closed in OnRecv queues nothing more. POLLIN may still be added for
        /// a closing session, but the poller ignores every other bit once POLLCLOSE is present.
        /// </summary>
        protected override uint UpdateEvent()
        {
            uint events = 0;

            lock (session.ilock)
            {
                /*
                 * 1. Intput buffer
                 * 2. Output Buffer
                 * 3. others
                 * 4. Event Send
                 */
                if (session.ibuffer.size() > 0)
                    session.OnRecv(); // 十分关键的部分，精髓所在

                if (!session.closing)
                    session.OnSend();
                if (session.obuffer.size() > 0)
                    PollEvent.AddEvent(ref events, PollEvent.POLLOUT);
                // close it. 
                if (session.closing)
                {
                    try
                    {
                        channel.Close();
                    }
                    catch (Exception)
                    {
                    }
                    session.closed = true;
                    PollEvent.AddEvent(ref events, PollEvent.POLLCLOSE);
                }
                if (session.ibuffer.size() < session.ibuffer.capacity())
                    PollEvent.AddEvent(ref events, PollEvent.POLLIN);
            }
            return events;
        }
    }
}
