/*
 * Serializes message type 756, which starts with the Octets field accountid and ends with the
 * Octets field random, with roleid, flag, platform_type and src_cluster_id between them. Both
 * Octets fields are created empty in the constructor, read without ref in unmarshal, and given
 * their own Clone results in Clone. The four value fields are copied directly. marshal and
 * unmarshal must keep the same order, reading accountid first and random last to mirror the write.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class KeyReestablish : Protocol
    {
        public LANRAREL.Common.Octets accountid;
        public long roleid;
        /// <summary>
        /// Declared byte, so its range is 0 to 255.
        /// </summary>
        public byte flag;
        public int platform_type;
        public int src_cluster_id;
        public LANRAREL.Common.Octets random;
        public const int PROTOCOL_TYPE = 756;

        public KeyReestablish()
            : base(PROTOCOL_TYPE)
        {
            accountid = new LANRAREL.Common.Octets();
            roleid = 0;
            flag = 0;
            platform_type = 0;
            src_cluster_id = 0;
            random = new LANRAREL.Common.Octets();
        }

        public override object Clone()
        {
            KeyReestablish ret = new KeyReestablish();
            ret.accountid = (LANRAREL.Common.Octets)this.accountid.Clone();
            ret.roleid = this.roleid;
            ret.flag = this.flag;
            ret.platform_type = this.platform_type;
            ret.src_cluster_id = this.src_cluster_id;
            ret.random = (LANRAREL.Common.Octets)this.random.Clone();
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.accountid);
            os.marshal(this.roleid);
            os.marshal(this.flag);
            os.marshal(this.platform_type);
            os.marshal(this.src_cluster_id);
            os.marshal(this.random);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(this.accountid);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.flag);
            os.unmarshal(ref this.platform_type);
            os.unmarshal(ref this.src_cluster_id);
            // random is read last, after all four value fields, matching its position in marshal.
            os.unmarshal(this.random);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 256.
            return size < 0 || size <= 256;
        }

    }
}
