/*
 * Carries ten int fields and a long roleid, three of the ints reserved, copied by value in Clone
 * and written and read in declaration order.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class ChargeAwardInfo : LANRAREL.Common.MarshalData
    {
        public int tid;
        public int award_value;
        public int award_idx;
        public int award_mask;
        public int last_award_time;
        public long roleid;
        public int award_version;
        public int award_cur_finish_state;
        public int reserved2;
        public int reserved3;
        public int reserved4;

        /// <summary>
        /// Every field starts at zero; there are no reference fields, so the constructor allocates
        /// nothing.
        /// </summary>
        public ChargeAwardInfo() { tid = (int)0;award_value = (int)0;award_idx = (int)0;award_mask = (int)0;last_award_time = (int)0;roleid = (long)0;award_version = (int)0;award_cur_finish_state = (int)0;reserved2 = (int)0;reserved3 = (int)0;reserved4 = (int)0;}
        public override object Clone()
        {
            ChargeAwardInfo ret = new ChargeAwardInfo();
            ret.tid = this.tid;
            ret.award_value = this.award_value;
            ret.award_idx = this.award_idx;
            ret.award_mask = this.award_mask;
            ret.last_award_time = this.last_award_time;
            ret.roleid = this.roleid;
            ret.award_version = this.award_version;
            ret.award_cur_finish_state = this.award_cur_finish_state;
            // The reserved fields are copied and serialized like any other, so they keep their
            // place in the sequence.
            ret.reserved2 = this.reserved2;
            ret.reserved3 = this.reserved3;
            ret.reserved4 = this.reserved4;
            return ret;
        }
        /// <summary>
        /// roleid sits sixth, between last_award_time and award_version; since it is a long among
        /// ints, moving it shifts the position of every later field for a reader using the old
        /// order.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(tid);
            os.marshal(award_value);
            os.marshal(award_idx);
            os.marshal(award_mask);
            os.marshal(last_award_time);
            os.marshal(roleid);
            os.marshal(award_version);
            os.marshal(award_cur_finish_state);
            os.marshal(reserved2);
            os.marshal(reserved3);
            os.marshal(reserved4);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads mirror marshal one for one, so a new field has to be inserted at the same
            // position in both methods and in Clone.
            os.unmarshal(ref this.tid);
            os.unmarshal(ref this.award_value);
            os.unmarshal(ref this.award_idx);
            os.unmarshal(ref this.award_mask);
            os.unmarshal(ref this.last_award_time);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.award_version);
            os.unmarshal(ref this.award_cur_finish_state);
            os.unmarshal(ref this.reserved2);
            os.unmarshal(ref this.reserved3);
            os.unmarshal(ref this.reserved4);
            return os;
        }
    }
}
