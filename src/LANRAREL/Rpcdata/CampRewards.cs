/*
 * Combines a reward_level byte with an RpcDataVector of CampRewardState entries; marshal writes
 * the level before the list, and unmarshal reads them back in that order.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CampRewards : LANRAREL.Common.MarshalData
    {
        public byte reward_level;
        public LANRAREL.Common.RpcDataVector<CampRewardState> rewards_state;

        /// <summary>
        /// The vector is allocated up front because unmarshal fills this instance rather than
        /// assigning a new one.
        /// </summary>
        public CampRewards() { reward_level = (byte)0;rewards_state = new LANRAREL.Common.RpcDataVector<CampRewardState>();}
        public override object Clone()
        {
            CampRewards ret = new CampRewards();
            ret.reward_level = this.reward_level;
            // The vector comes from its own Clone instead of sharing this object's reference.
            ret.rewards_state = (LANRAREL.Common.RpcDataVector<CampRewardState>)this.rewards_state.Clone();
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(reward_level);
            os.marshal(rewards_state);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.reward_level);
            os.unmarshal(this.rewards_state);
            return os;
        }
    }
}
