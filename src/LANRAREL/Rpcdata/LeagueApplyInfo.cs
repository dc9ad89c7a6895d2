/*
 * Holds one league application as nine fields and converts it to and from an OctetsStream. The
 * marshal and unmarshal bodies list the fields in the same order. That shared order is the only
 * thing tying the bytes to the fields. Clone copies the numbers directly and copies name through
 * Octets.Clone. Instances of this type form the applys list inside LeagueInfo.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueApplyInfo : LANRAREL.Common.MarshalData
    {
        public LeagueApplyInfo ()
        {
            roleid = 0;
            gender = 0;
            level = 0;
            prof = 0;
            fight_value = 0;
            name = new LANRAREL.Common.Octets ();
            apply_time = 0;
            reserved0 = 0;
            reserved1 = 0;
        }

        public override object Clone ()
        {
            LeagueApplyInfo o = new LeagueApplyInfo ();
            o.roleid = this.roleid;
            o.gender = this.gender;
            o.level = this.level;
            o.prof = this.prof;
            o.fight_value = this.fight_value;
            o.name = (LANRAREL.Common.Octets)this.name.Clone ();
            o.apply_time = this.apply_time;
            o.reserved0 = this.reserved0;
            o.reserved1 = this.reserved1;
            return o;
        }

        /// <summary>
        /// Field order on the wire is roleid, gender, level, prof, fight_value, name, apply_time,
        /// then the two reserved ints. Each type picks its overload, so level as ushort and
        /// apply_time as long determine their encoded form.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.roleid);
            os.marshal (this.gender);
            os.marshal (this.level);
            os.marshal (this.prof);
            os.marshal (this.fight_value);
            os.marshal (this.name);
            os.marshal (this.apply_time);
            os.marshal (this.reserved0);
            os.marshal (this.reserved1);
            return os;
        }

        /// <summary>
        /// Must match marshal exactly. name is passed without ref and is filled inside the Octets
        /// instance the constructor allocated.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.roleid);
            os.unmarshal (ref this.gender);
            os.unmarshal (ref this.level);
            os.unmarshal (ref this.prof);
            os.unmarshal (ref this.fight_value);
            os.unmarshal (this.name);
            os.unmarshal (ref this.apply_time);
            os.unmarshal (ref this.reserved0);
            os.unmarshal (ref this.reserved1);
            return os;
        }

        public long roleid;
        public byte gender;
        public ushort level;
        public byte prof;
        /// <summary>
        /// fight_value is unsigned, so it cannot hold a negative value.
        /// </summary>
        public uint fight_value;
        public LANRAREL.Common.Octets name;
        public long apply_time;
        public int reserved0;
        public int reserved1;
    }
}
