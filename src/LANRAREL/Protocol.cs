/*
 * Base for all messages and the registry that creates them. Register stores one prototype per type
 * number, and Create clones it. Encode writes a frame made of the compact type number followed by
 * the marshalled body, whose size is read back on decode as the second compact number. The stream
 * form of Decode first peeks the type and size to check the session's state and the manager's
 * policies, then reads the whole frame. If the data is short, it rolls back and returns null, so
 * the caller waits for more bytes. Server and Client build the listening or connecting IO objects
 * from a new Session.
 */
using System;
using System.Collections.Generic;

using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public abstract class Protocol : ICloneable, Marshal
    {
        internal int type;
        internal long time_wait;

        /// <summary>
        /// Prototypes keyed by type number; Register fills it and Create reads it.
        /// </summary>
        private static readonly Dictionary<int, Protocol> map = new Dictionary<int, Protocol>();

        public abstract object Clone();
        public abstract OctetsStream marshal(OctetsStream os);
        public abstract OctetsStream unmarshal(OctetsStream os);

        protected Protocol()
        {
        }

        protected Protocol(int t)
        {
            type = t;
        }

        /// <summary>
        /// The first prototype registered for a type is kept; later registrations of the same type
        /// are ignored.
        /// </summary>
        public static void Register(int t, Protocol p)
        {
            Protocol exist;
            map.TryGetValue(t, out exist);
            if (exist != null)
                return;

            map.Add(t, p);
        }

        public static Protocol GetStub(int type)
        {
            Protocol p;
            if (map.TryGetValue(type, out p))
                return p;
            return null;
        }

        /// <summary>
        /// Returns a new clone of the prototype, or null when the type is unregistered or Clone
        /// throws, in which case the error is logged.
        /// </summary>
        public static Protocol Create(int type)
        {
            try
            {
                Protocol p = GetStub(type);
                return p != null ? (Protocol)p.Clone() : null;
            }
            catch (Exception e)
            {
                BelraVex.UELogMan.LogError("Create protocal error ! type = " + type + "\n" + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
                return null;
            }
        }

        public virtual int getProtocolType()
        {
            return type;
        }

        /// <summary>
        /// encode
        /// </summary>
        /// <param name="os"></param>
        internal void Encode(OctetsStream os)
        {
            // The body is marshalled into its own OctetsStream, and that stream is written after
            // the type as a single value.
            os.compact_uint32((uint)type).marshal(new OctetsStream().marshal(this));
        }

        public Octets Encode()
        {
            OctetsStream os = new OctetsStream();
            Encode(os);
            return os;
        }

        /// <summary>
        /// decode content
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static Protocol Decode(Octets content)
        {
            Protocol prtcl = null;

            int type = 0;
            OctetsStream ips = new OctetsStream(content);
            OctetsStream os = new OctetsStream();
            try
            {
                ips.Begin();
                type = (int)ips.uncompact_uint32();
                ips.unmarshal(os);
                ips.Commit();
                prtcl = Create(type);
                if (prtcl != null)
                    prtcl.unmarshal(os);
                else {
                    BelraVex.UELogMan.LogError("Protocol type " + type+ "not found",BelraVex.LoggerFile.LF_DEFAULT);
                }
            }
            catch (MarshalException)
            {
                ips.Rollback();
                BelraVex.UELogMan.LogError("Protocol decode error, type " + type, BelraVex.LoggerFile.LF_DEFAULT);
                prtcl = null;
            }
            return prtcl;
        }

        //return null if Not enough data to decode
        internal static Protocol Decode(Stream ism)
        {
            if (ism.eos()) return null;
            Protocol prtcl = null;
            int type = 0;
            int size = 0;
            try
            {
                // The policy check runs once per frame. Type and size are peeked and rolled back,
                // then checked against the state's accepted types and the manager's InputPolicy;
                // the size is kept so later calls for the same incomplete frame skip the check. A
                // type missing from the state's set throws ProtocolException, which closes the
                // session.
                if (ism.check_policy)
                {
                    ism.Begin();
                    type = (int)ism.uncompact_uint32();
                    size = (int)ism.uncompact_uint32();
                    ism.Rollback();

                    if (!ism.session.StatePolicy(type) || !ism.session.manager.InputPolicy(type, size))
                    {
                        BelraVex.UELogMan.LogError("Protocol Decode CheckPolicy Error:type=" + type + ",size=" + size, BelraVex.LoggerFile.LF_DEFAULT);
                        throw new ProtocolException();
                    }

                    ism.check_policy = false;
                    ism.checked_size = size;
                }

                // The body stream is created with the size that passed the check.
                Stream o = new Stream(ism.session, ism.checked_size);
                ism.Begin();
                type = (int)ism.uncompact_uint32();
                ism.unmarshal(o);
                ism.Commit();

                prtcl = Create(type);
                if (prtcl != null) prtcl.unmarshal(o);
                else
                {
                    // 找不到协议时，应该不抛异常，忽略即可。
                    BelraVex.UELogMan.LogError("type=" + type + " Not Found", BelraVex.LoggerFile.LF_DEFAULT);
                }

                // Reset only after a whole frame has been read, so the next frame is checked
                // again.
                ism.check_policy = true;
            }
            catch (MarshalException)
            {
                // When the data is short, prtcl is still null here: the read is rolled back and
                // null is returned, with check_policy left false for the retry. If the body fails
                // to unmarshal after Create, ProtocolException is thrown instead.
                ism.Rollback();
                if (prtcl != null)
                {
                    BelraVex.UELogMan.LogError("Protocol Decode Unmarshal Error:type=" + type + ",size=" + size, BelraVex.LoggerFile.LF_DEFAULT);
                    throw new ProtocolException();
                }
            }
            return prtcl;
        }

        public static PassiveIO Server(Manager manager)
        {
            return PassiveIO.Open(new Session(manager));
        }
        public static ActiveIO Client(Manager manager)
        {
            BelraVex.UELogMan.LogMsg("ActiveIO::Client", BelraVex.LoggerFile.LF_DEFAULT);
            return ActiveIO.Open(new Session(manager), manager);
        }


        /// <summary>
        /// By default the priority is 0 and every size is allowed; subclasses override these to
        /// limit what Session.Send queues.
        /// </summary>
        internal virtual int PriorPolicy()
        {
            return 0;
        }

        internal virtual bool SizePolicy(int x)
        {
            return true;
        }

        /// <summary>
        /// By default the protocol is passed to the manager; Rpc overrides this to handle requests
        /// only.
        /// </summary>
        public virtual void Process(Manager manager, Session session)
        {
            manager.OnRecvProtocol(session, this);
        }
    }
}
