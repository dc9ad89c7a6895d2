/*
 * Encodes and decodes message type 1560. Its payload is an unsigned uclient_sid, a vector of
 * VisitorMessage records, and three int fields: high, middle and low. The constructor creates the
 * vector empty, and Clone assigns the vector's own Clone result rather than the original
 * reference. marshal and unmarshal walk the fields in the same order, with the vector second, and
 * any change to one order has to be made in the other.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
    public class HomeGetVisitorMessage_Re : Protocol
    {
        /// <summary>
        /// Declared uint here, while HomeAnnouncementQuery_Re uses int for uclient_sid, so the uint
        /// overloads of marshal and unmarshal are chosen.
        /// </summary>
        public uint uclient_sid;
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.VisitorMessage> message_vector;
        public int high;
        public int middle;
        public int low;
        public const int PROTOCOL_TYPE = 1560;

        public HomeGetVisitorMessage_Re()
            : base(PROTOCOL_TYPE)
        {
            uclient_sid = 0;
            message_vector = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.VisitorMessage>();
            high = 0;
            middle = 0;
            low = 0;
        }

        public override object Clone()
        {
            HomeGetVisitorMessage_Re ret = new HomeGetVisitorMessage_Re();
            ret.uclient_sid = this.uclient_sid;
            ret.message_vector = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.VisitorMessage>)this.message_vector.Clone();
            ret.high = this.high;
            ret.middle = this.middle;
            ret.low = this.low;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.uclient_sid);
            os.marshal(this.message_vector);
            os.marshal(this.high);
            os.marshal(this.middle);
            os.marshal(this.low);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.uclient_sid);
            // The vector is passed without ref, so reading depends on the field already holding
            // the instance made by the constructor or Clone.
            os.unmarshal(this.message_vector);
            os.unmarshal(ref this.high);
            os.unmarshal(ref this.middle);
            os.unmarshal(ref this.low);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for any negative size or any size up to 409600; for example, 409601
            // returns false.
            return size < 0 || size <= 409600;
        }

    }
}
