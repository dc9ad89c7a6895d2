/*
 * Holds a short league record: league_id, league_name, level and status. These use the same types
 * as the matching fields in LeagueBasicInfo, but the layout is shorter and is not interchangeable
 * with it. marshal and unmarshal share this four-field order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueBriefInfo : LANRAREL.Common.MarshalData
    {
        public LeagueBriefInfo ()
        {
            league_id = 0;
            league_name = new LANRAREL.Common.Octets ();
            level = 0;
            status = 0;
        }

        public override object Clone ()
        {
            LeagueBriefInfo o = new LeagueBriefInfo ();
            o.league_id = this.league_id;
            o.league_name = (LANRAREL.Common.Octets)this.league_name.Clone ();
            o.level = this.level;
            o.status = this.status;
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.league_id);
            os.marshal (this.league_name);
            os.marshal (this.level);
            os.marshal (this.status);
            return os;
        }

        /// <summary>
        /// The Octets name sits between two numeric fields, so it must be read second for level and
        /// status to land on the right bytes.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.league_id);
            os.unmarshal (this.league_name);
            os.unmarshal (ref this.level);
            os.unmarshal (ref this.status);
            return os;
        }

        public long league_id;
        public LANRAREL.Common.Octets league_name;
        public ushort level;
        public uint status;
    }
}
