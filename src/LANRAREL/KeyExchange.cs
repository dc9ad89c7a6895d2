/*
 * Carries one Octets nonce as message type 3. marshal writes it, unmarshal reads into the instance
 * the constructor creates, and Clone gives the copy the nonce's own Clone result.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class KeyExchange : Protocol
    {
        public LANRAREL.Common.Octets nonce;
        public const int PROTOCOL_TYPE = 3;

        public KeyExchange()
            : base(PROTOCOL_TYPE)
        {
            nonce = new LANRAREL.Common.Octets();
        }

        public override object Clone()
        {
            KeyExchange ret = new KeyExchange();
            ret.nonce = (LANRAREL.Common.Octets)this.nonce.Clone();
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.nonce);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(this.nonce);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Caps the accepted size at 128; negative sizes also return true.
            return size < 0 || size <= 128;
        }

    }
}
