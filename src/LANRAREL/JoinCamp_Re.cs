/*
 * Serializes reply type 1104, made up of a uint retcode, a long roleid, a uint uclient_sid, a
 * vector of CampScore records and one CampRewards object. The constructor creates an empty vector
 * and a new CampRewards, so unmarshal, which receives both without ref, has objects to work on.
 * Clone assigns each nested object's own Clone result and copies the three value fields. marshal
 * and unmarshal share the same field order.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
    public class JoinCamp_Re : Protocol
    {
        public uint retcode;
        public long roleid;
        public uint uclient_sid;
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.CampScore> camp_scores;
        public LANRAREL.Rpcdata.CampRewards rewards;
        public const int PROTOCOL_TYPE = 1104;

        public JoinCamp_Re()
            : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            camp_scores = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.CampScore>();
            rewards = new LANRAREL.Rpcdata.CampRewards();
        }

        public override object Clone()
        {
            JoinCamp_Re ret = new JoinCamp_Re();
            ret.retcode = this.retcode;
            ret.roleid = this.roleid;
            ret.uclient_sid = this.uclient_sid;
            // The cast turns the object returned by Clone back into the vector type; without it
            // the assignment would not compile.
            ret.camp_scores = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.CampScore>)this.camp_scores.Clone();
            ret.rewards = (LANRAREL.Rpcdata.CampRewards)this.rewards.Clone();
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.camp_scores);
            os.marshal(this.rewards);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.camp_scores);
            os.unmarshal(this.rewards);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 256, the same limit as JoinCamp.
            return size < 0 || size <= 256;
        }

    }
}
