/*
 * Holds a camp_id byte and five uint scores, copied by value in Clone and serialized in
 * declaration order.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CampScore : LANRAREL.Common.MarshalData
    {
        public byte camp_id;
        public uint camp_score;
        public uint wood_score;
        public uint mine_score;
        public uint fruit_score;
        public uint boom;

        /// <summary>
        /// Every field is a value type starting at zero, so no allocation is needed and Clone can
        /// assign each one directly.
        /// </summary>
        public CampScore() { camp_id = (byte)0;camp_score = (uint)0;wood_score = (uint)0;mine_score = (uint)0;fruit_score = (uint)0;boom = (uint)0;}
        public override object Clone()
        {
            CampScore ret = new CampScore();
            ret.camp_id = this.camp_id;
            ret.camp_score = this.camp_score;
            ret.wood_score = this.wood_score;
            ret.mine_score = this.mine_score;
            ret.fruit_score = this.fruit_score;
            ret.boom = this.boom;
            return ret;
        }
        /// <summary>
        /// The order is camp_id, camp_score, wood_score, mine_score, fruit_score, boom; both
        /// methods must keep it, or values land in the wrong fields, for example wood_score's value
        /// ending up in camp_score.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(camp_id);
            os.marshal(camp_score);
            os.marshal(wood_score);
            os.marshal(mine_score);
            os.marshal(fruit_score);
            os.marshal(boom);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.camp_id);
            os.unmarshal(ref this.camp_score);
            os.unmarshal(ref this.wood_score);
            os.unmarshal(ref this.mine_score);
            os.unmarshal(ref this.fruit_score);
            os.unmarshal(ref this.boom);
            return os;
        }
    }
}
