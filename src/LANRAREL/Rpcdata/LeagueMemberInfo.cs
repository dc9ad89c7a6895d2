/*
 * Holds one league member's record of fourteen fields and moves it through an OctetsStream.
 * Instances of this type make up the members list in LeagueInfo. marshal and unmarshal share one
 * field order. The two Octets fields, name and comment, are the only fields Clone copies through a
 * Clone call, and the only ones unmarshal fills in place.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueMemberInfo : LANRAREL.Common.MarshalData
    {
        /// <summary>
        /// name and comment get their own empty Octets here. unmarshal writes into these instances
        /// rather than replacing them.
        /// </summary>
        public LeagueMemberInfo ()
        {
            roleid = 0;
            gender = 0;
            level = 0;
            prof = 0;
            league_join_time = 0;
            offline_time = 0;
            caste = 0;
            status = 0;
            name = new LANRAREL.Common.Octets ();
            comment = new LANRAREL.Common.Octets ();
            contribution = 0;
            contribution_total = 0;
            fight_value = 0;
            reserved1 = 0;
        }

        public override object Clone ()
        {
            LeagueMemberInfo o = new LeagueMemberInfo ();
            o.roleid = this.roleid;
            o.gender = this.gender;
            o.level = this.level;
            o.prof = this.prof;
            o.league_join_time = this.league_join_time;
            o.offline_time = this.offline_time;
            o.caste = this.caste;
            o.status = this.status;
            o.name = (LANRAREL.Common.Octets)this.name.Clone ();
            o.comment = (LANRAREL.Common.Octets)this.comment.Clone ();
            o.contribution = this.contribution;
            o.contribution_total = this.contribution_total;
            o.fight_value = this.fight_value;
            o.reserved1 = this.reserved1;
            return o;
        }

        /// <summary>
        /// Wire order is roleid, gender, level, prof, league_join_time, offline_time, caste,
        /// status, name, comment, contribution, contribution_total, fight_value, then reserved1.
        /// Because decoding is positional, this list and unmarshal's must change together.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.roleid);
            os.marshal (this.gender);
            os.marshal (this.level);
            os.marshal (this.prof);
            os.marshal (this.league_join_time);
            os.marshal (this.offline_time);
            os.marshal (this.caste);
            os.marshal (this.status);
            os.marshal (this.name);
            os.marshal (this.comment);
            os.marshal (this.contribution);
            os.marshal (this.contribution_total);
            os.marshal (this.fight_value);
            os.marshal (this.reserved1);
            return os;
        }

        /// <summary>
        /// Reads the fourteen fields in marshal's order. The adjacent long times and adjacent uint
        /// counters share types, so a swap among them would decode silently with the values
        /// exchanged.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.roleid);
            os.unmarshal (ref this.gender);
            os.unmarshal (ref this.level);
            os.unmarshal (ref this.prof);
            os.unmarshal (ref this.league_join_time);
            os.unmarshal (ref this.offline_time);
            os.unmarshal (ref this.caste);
            os.unmarshal (ref this.status);
            os.unmarshal (this.name);
            os.unmarshal (this.comment);
            os.unmarshal (ref this.contribution);
            os.unmarshal (ref this.contribution_total);
            os.unmarshal (ref this.fight_value);
            os.unmarshal (ref this.reserved1);
            return os;
        }

        public long roleid;
        public byte gender;
        public ushort level;
        public byte prof;
        public long league_join_time;
        public long offline_time;
        public byte caste;
        public uint status;
        public LANRAREL.Common.Octets name;
        public LANRAREL.Common.Octets comment;
        /// <summary>
        /// contribution, contribution_total and fight_value are uints and cannot hold negative
        /// values.
        /// </summary>
        public uint contribution;
        public uint contribution_total;
        public uint fight_value;
        /// <summary>
        /// The single reserved int is still marshalled, and it takes the last position in the
        /// layout.
        /// </summary>
        public int reserved1;
    }
}
