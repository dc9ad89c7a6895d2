/*
 * Carries a request made of two long role values and one uint session value. marshal writes them
 * in the order requestor, target, uclient_sid, and unmarshal must read them in that same order.
 * Clone copies all three values into a new instance.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GetMarriedNotifyReq : LANRAREL.Common.MarshalData
    {
        public GetMarriedNotifyReq ()
        {
            requestor = 0;
            target = 0;
            uclient_sid = 0;
        }

        public override object Clone ()
        {
            GetMarriedNotifyReq o = new GetMarriedNotifyReq ();
            o.requestor = this.requestor;
            o.target = this.target;
            o.uclient_sid = this.uclient_sid;
            return o;
        }

        /// <summary>
        /// Returns the stream it was given, so a caller can chain further marshal calls onto the
        /// same buffer.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.requestor);
            os.marshal (this.target);
            os.marshal (this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.requestor);
            os.unmarshal (ref this.target);
            os.unmarshal (ref this.uclient_sid);
            return os;
        }

        public long requestor;
        public long target;
        public uint uclient_sid;
    }
}
