/*
 * Carries six value fields for message type 1125: roleid, cluster_id, camp_id, boom, op and
 * league_id. marshal writes them in that order, unmarshal reads them in the same order, and Clone
 * copies each one. No field needs a nested Clone because all are value types. The types differ
 * (long, int, byte, int, int, long), and each selects its own overload of marshal and unmarshal.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class JoinCampToCentral : Protocol
    {
        public long roleid;
        public int cluster_id;
        /// <summary>
        /// Declared byte like JoinCamp.camp_id, so values above 255 cannot be held.
        /// </summary>
        public byte camp_id;
        public int boom;
        public int op;
        public long league_id;
        public const int PROTOCOL_TYPE = 1125;

        public JoinCampToCentral()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            cluster_id = 0;
            camp_id = 0;
            boom = 0;
            op = 0;
            league_id = 0;
        }

        public override object Clone()
        {
            JoinCampToCentral ret = new JoinCampToCentral();
            ret.roleid = this.roleid;
            ret.cluster_id = this.cluster_id;
            ret.camp_id = this.camp_id;
            ret.boom = this.boom;
            ret.op = this.op;
            ret.league_id = this.league_id;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.cluster_id);
            os.marshal(this.camp_id);
            os.marshal(this.boom);
            os.marshal(this.op);
            os.marshal(this.league_id);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.cluster_id);
            os.unmarshal(ref this.camp_id);
            os.unmarshal(ref this.boom);
            os.unmarshal(ref this.op);
            os.unmarshal(ref this.league_id);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true when size is negative or no more than 256.
            return size < 0 || size <= 256;
        }

    }
}
