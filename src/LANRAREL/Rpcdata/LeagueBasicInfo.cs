/*
 * Summarises a league in eight fields and moves them through an OctetsStream in one fixed order
 * shared by marshal and unmarshal. The two name fields are Octets. Clone copies both names through
 * Octets.Clone and copies the remaining six values directly.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueBasicInfo : LANRAREL.Common.MarshalData
    {
        public LeagueBasicInfo ()
        {
            league_id = 0;
            league_name = new LANRAREL.Common.Octets ();
            chairman_name = new LANRAREL.Common.Octets ();
            level = 0;
            member_num = 0;
            development = 0;
            status = 0;
            camp_id = 0;
        }

        public override object Clone ()
        {
            LeagueBasicInfo o = new LeagueBasicInfo ();
            o.league_id = this.league_id;
            o.league_name = (LANRAREL.Common.Octets)this.league_name.Clone ();
            o.chairman_name = (LANRAREL.Common.Octets)this.chairman_name.Clone ();
            o.level = this.level;
            o.member_num = this.member_num;
            o.development = this.development;
            o.status = this.status;
            o.camp_id = this.camp_id;
            return o;
        }

        /// <summary>
        /// league_name and chairman_name are written back to back, and a reader tells them apart
        /// only by position. Swapping them here without swapping them in unmarshal silently
        /// exchanges the two names.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.league_id);
            os.marshal (this.league_name);
            os.marshal (this.chairman_name);
            os.marshal (this.level);
            os.marshal (this.member_num);
            os.marshal (this.development);
            os.marshal (this.status);
            os.marshal (this.camp_id);
            return os;
        }

        /// <summary>
        /// Reads the eight fields in marshal's order. The two Octets fields are filled in the
        /// instances allocated by the constructor.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.league_id);
            os.unmarshal (this.league_name);
            os.unmarshal (this.chairman_name);
            os.unmarshal (ref this.level);
            os.unmarshal (ref this.member_num);
            os.unmarshal (ref this.development);
            os.unmarshal (ref this.status);
            os.unmarshal (ref this.camp_id);
            return os;
        }

        public long league_id;
        public LANRAREL.Common.Octets league_name;
        public LANRAREL.Common.Octets chairman_name;
        public ushort level;
        public ushort member_num;
        public uint development;
        public uint status;
        public byte camp_id;
    }
}
