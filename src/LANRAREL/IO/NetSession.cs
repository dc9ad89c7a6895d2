/*
 * Holds the buffer and codec state of one connection, shared by the poll thread and the session
 * logic. Received bytes collect in ibuffer; Input runs them through the input Security codec and
 * appends them to isecbuf. Output runs outgoing data through the output codec and appends it to
 * obuffer, which the IO object then sends. Subclasses supply the event callbacks and Clone, so a
 * listening session can be copied for each accepted connection. Shutdown is a handshake: Close
 * only sets closing, and on its next event update the owning IO object closes the socket and sets
 * closed.
 */
using System;
using System.Net;
using LANRAREL.Common;
using LANRAREL.Common.Security;

namespace LANRAREL.IO
{
    public abstract class NetSession : ICloneable
    {
        /// <summary>
        /// Initial capacity of each of the three buffers when the default constructor is used.
        /// </summary>
        private static readonly int DEFAULTIOBUF = 8192;

        // in
        internal Octets ibuffer;
        // out
        internal Octets obuffer;
        // security codec
        internal Octets isecbuf;
        internal Security isec;
        internal Security osec;

        /// <summary>
        /// Also taken by Session and StreamIO around their own buffer and queue work, not only by
        /// the methods here.
        /// </summary>
        internal object ilock = new object();

        internal bool closing;
        internal bool closed;

        internal IPEndPoint peeraddress;

        internal PollIO assoc_io;

        public bool isCloseManually = false;


        /// <summary>
        /// Passed to reserve on ibuffer and obuffer in InitSession.
        /// </summary>
        private static readonly int INPUT_BUFFER_MAX = 65535;
        private static readonly int OUTPUT_BUFFER_MAX = 65535;

        internal abstract void OnRecv();
        internal abstract void OnSend();
        internal abstract void OnOpen();
        internal abstract void OnClose();
        public abstract string Identification();
        internal abstract bool NoMoreData();
        public abstract object Clone();

        public NetSession()
        {
            ibuffer = new Octets(DEFAULTIOBUF);
            obuffer = new Octets(DEFAULTIOBUF);
            isecbuf = new Octets(DEFAULTIOBUF);
            isec = Security.Create("NULLSECURITY");
            osec = Security.Create("NULLSECURITY");
        }

        /// <summary>
        /// Used by Session.Clone: it calls Clone on the given codecs instead of keeping the
        /// references it was passed.
        /// </summary>
        protected NetSession(int isize, int osize, int ssize, Security ise, Security ose)
        {
            ibuffer = new Octets(isize);
            obuffer = new Octets(osize);
            isecbuf = new Octets(ssize);
            isec = (Security)ise.Clone();
            osec = (Security)ose.Clone();
        }

        public void setPeerAddress(IPEndPoint peer)
        {
            lock (ilock)
            {
                peeraddress = peer;
            }

        }
        public IPEndPoint getPeerAddress()
        {
            lock (ilock)
            {
                return peeraddress;
            }

        }
        /// <summary>
        /// Returns false and leaves obuffer untouched when the data would exceed the current
        /// capacity, e.g. 60000 buffered plus 8000 new against 65535. Session.OnSend then keeps the
        /// packet queued and retries it later. The data passes through osec only after this check.
        /// </summary>
        internal bool Output(Octets data)
        {
            // 利用缓冲增加吞吐率/减少syscall

            if (data.size() + obuffer.size() > obuffer.capacity())
                // drop this packet.
                return false;

            osec.Update(data);
            obuffer.insert(obuffer.size(), data);
            return true;
        }
        /// <summary>
        /// Everything in ibuffer goes through isec, is appended to isecbuf, and ibuffer is emptied.
        /// The returned object is isecbuf itself, so the caller must clear it once it has taken the
        /// bytes, as Session.OnRecv does.
        /// </summary>
        internal Octets Input()
        {
            // 简化buffer管理，当ibuffer被处理完之后，下一次处理之前，调用Input将其
            // 注入到isecbuf中，并且清空ibuffer。译码后的数据全部放到isecbuffer。
            // 此设计有利于简化buffer管理，降低copy。但并没有实现greedy replace。

            isec.Update(ibuffer);
            isecbuf.insert(isecbuf.size(), ibuffer);
            ibuffer.clear();
            return isecbuf;
        }
        /// <summary>
        /// Swaps in a new input codec of the named type, keyed with key, under ilock.
        /// </summary>
        internal void SetISecurity(string type, Octets key)
        {
            lock (ilock)
            {
                isec = Security.Create(type);
                isec.SetParameter(key);
            }
        }
        internal void SetOSecurity(string type, Octets key)
        {
            lock (ilock)
            {
                osec = Security.Create(type);
                osec.SetParameter(key);
            }
        }

        /// <summary>
        /// Grows both raw buffers, then resets both codecs with an empty type name and an empty
        /// key.
        /// </summary>
        public void InitSession()
        {
            ibuffer.reserve(INPUT_BUFFER_MAX);
            obuffer.reserve(OUTPUT_BUFFER_MAX);
            SetISecurity(string.Empty, new Octets());
            SetOSecurity(string.Empty, new Octets());
        }

        /// <summary>
        /// Only sets a flag; the socket is closed later, in the IO object's UpdateEvent.
        /// </summary>
        internal void Close()
        {
            closing = true;
        }
        /// <summary>
        /// Behaves like Close but also records in isCloseManually that the close was requested
        /// manually.
        /// </summary>
        internal void CloseManually()
        {
            closing = true;
            isCloseManually = true;
        }

        public virtual void OnAbort()
        {

        }

        /// <summary>
        /// By default the address is returned unchanged; Session forwards it to its manager
        /// instead.
        /// </summary>
        public virtual IPEndPoint OnCheckAddress(IPEndPoint sa)
        {
            return sa;
        }
    }
}
