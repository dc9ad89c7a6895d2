/*
 * Base protocol for request/response calls. An id word, whose high bit marks a request, is
 * marshalled first, followed by the argument for a request or the result for a response. Decoding
 * reads the argument only for requests. Process acts only on requests: it clears the flag and
 * hands the call to the manager's OnRecvProtocol.
 */
using System.Collections.Generic;
using LANRAREL.Common;

namespace LANRAREL.IO
{
    public abstract class Rpc:Protocol
    {
        private XID xid;

        protected MarshalData argument;
        protected MarshalData result;

        internal static object ilock = new object();

        private static Dictionary<int, Rpc> map = new Dictionary<int, Rpc>();

        public Rpc()
        {
            xid = new XID();
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // For example, an id of 0x80000005 has the request bit set, so argument is written
            // after it.
            return os.marshal(xid).marshal(xid.IsRequest() ? argument : result);
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(xid);
            // For a response only the id is read, and the stream is returned as is.
            return xid.IsRequest() ? os.unmarshal(argument) : os;
        }

        /// <summary>
        /// Because the flag is cleared before dispatch, marshalling this object again writes result
        /// with the same low id bits.
        /// </summary>
        public override void Process(Manager manager, Session session)
        {
            if (xid.IsRequest())
            {
                xid.ClrRequest();
                manager.OnRecvProtocol(session, this);
            }
        }

        public MarshalData GetArgument()
        {
            return argument;
        }

        public MarshalData GetResult()
        {
            return result;
        }

        /// <summary>
        /// The top bit of id is the request flag; ClrRequest leaves the lower 31 bits unchanged.
        /// </summary>
        private class XID : Marshal
        {
            private uint id;

            public XID()
            {
                id = 0;
            }

            public XID(XID rhs)
            {
                id = rhs.id;
            }

            public OctetsStream marshal(OctetsStream os)
            {
                os.marshal(id);
                return os;
            }

            public OctetsStream unmarshal(OctetsStream os)
            {
                os.unmarshal(ref id);
                return os;
            }

            public bool IsRequest()
            {
                return (id & 0x80000000) != 0;
            }

            public void ClrRequest()
            {
                id &= 0x7fffffff;
            }
        }
    }
}
