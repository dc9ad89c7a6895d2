/*
 * Wraps a single reward_state byte as MarshalData; CampRewards keeps a list of these in an
 * RpcDataVector.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CampRewardState : LANRAREL.Common.MarshalData
    {
        public byte reward_state;

        /// <summary>
        /// reward_state starts at zero until it is set or read from a stream.
        /// </summary>
        public CampRewardState() { reward_state = (byte)0;}
        public override object Clone()
        {
            CampRewardState ret = new CampRewardState();
            ret.reward_state = this.reward_state;
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(reward_state);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.reward_state);
            return os;
        }
    }
}
