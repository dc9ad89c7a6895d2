/*
 * Holds a byte rank and an int score, copied by value in Clone and sent rank first, then score.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CampMyRank : LANRAREL.Common.MarshalData
    {
        public byte rank;
        public int score;

        public CampMyRank() { rank = (byte)0;score = (int)0;}
        public override object Clone()
        {
            CampMyRank ret = new CampMyRank();
            ret.rank = this.rank;
            ret.score = this.score;
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(rank);
            os.marshal(score);
            return os;
        }
        /// <summary>
        /// The read order mirrors marshal; reordering either method alone would shift score's data
        /// into rank.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.rank);
            os.unmarshal(ref this.score);
            return os;
        }
    }
}
