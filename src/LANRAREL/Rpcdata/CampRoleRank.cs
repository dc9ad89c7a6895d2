/*
 * One ranked role entry of four byte fields, an Octets name and an int score, serialized in
 * declaration order; Clone copies the values and clones name.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CampRoleRank : LANRAREL.Common.MarshalData
    {
        public byte rank;
        public byte camp_id;
        public byte prof;
        public byte gender;
        public LANRAREL.Common.Octets name;
        public int score;

        /// <summary>
        /// name is created here so unmarshal has an existing Octets to fill; the other fields start
        /// at zero.
        /// </summary>
        public CampRoleRank() { rank = (byte)0;camp_id = (byte)0;prof = (byte)0;gender = (byte)0;name = new LANRAREL.Common.Octets();score = (int)0;}
        public override object Clone()
        {
            CampRoleRank ret = new CampRoleRank();
            ret.rank = this.rank;
            ret.camp_id = this.camp_id;
            ret.prof = this.prof;
            ret.gender = this.gender;
            ret.name = (LANRAREL.Common.Octets)this.name.Clone();
            ret.score = this.score;
            return ret;
        }
        /// <summary>
        /// The layout is rank, camp_id, prof, gender, name, score, and unmarshal reads that exact
        /// sequence back, so any change must be made in both methods.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(rank);
            os.marshal(camp_id);
            os.marshal(prof);
            os.marshal(gender);
            os.marshal(name);
            os.marshal(score);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.rank);
            os.unmarshal(ref this.camp_id);
            os.unmarshal(ref this.prof);
            os.unmarshal(ref this.gender);
            os.unmarshal(this.name);
            os.unmarshal(ref this.score);
            return os;
        }
    }
}
