/*
 * Holds one league message of seven fields. Three of them are Octets: role_name, affect_name and
 * data. marshal and unmarshal process the fields in the same order. Clone copies the two longs and
 * two bytes directly and copies each Octets through Octets.Clone. Instances of this type form the
 * messages list inside LeagueInfo.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueMessageInfo : LANRAREL.Common.MarshalData
    {
        public LeagueMessageInfo ()
        {
            roleid = 0;
            role_name = new LANRAREL.Common.Octets ();
            affect_id = 0;
            affect_name = new LANRAREL.Common.Octets ();
            category = 0;
            forever = 0;
            data = new LANRAREL.Common.Octets ();
        }

        public override object Clone ()
        {
            LeagueMessageInfo o = new LeagueMessageInfo ();
            o.roleid = this.roleid;
            o.role_name = (LANRAREL.Common.Octets)this.role_name.Clone ();
            o.affect_id = this.affect_id;
            o.affect_name = (LANRAREL.Common.Octets)this.affect_name.Clone ();
            o.category = this.category;
            o.forever = this.forever;
            o.data = (LANRAREL.Common.Octets)this.data.Clone ();
            return o;
        }

        /// <summary>
        /// Each long id is written just before its Octets name. A reader relies on that alternation
        /// to decode the fields.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.roleid);
            os.marshal (this.role_name);
            os.marshal (this.affect_id);
            os.marshal (this.affect_name);
            os.marshal (this.category);
            os.marshal (this.forever);
            os.marshal (this.data);
            return os;
        }

        /// <summary>
        /// The three Octets fields are passed without ref and are filled inside the instances the
        /// constructor allocated.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.roleid);
            os.unmarshal (this.role_name);
            os.unmarshal (ref this.affect_id);
            os.unmarshal (this.affect_name);
            os.unmarshal (ref this.category);
            os.unmarshal (ref this.forever);
            os.unmarshal (this.data);
            return os;
        }

        public long roleid;
        public LANRAREL.Common.Octets role_name;
        public long affect_id;
        public LANRAREL.Common.Octets affect_name;
        public byte category;
        public byte forever;
        /// <summary>
        /// data is raw Octets and is the last field on the wire.
        /// </summary>
        public LANRAREL.Common.Octets data;
    }
}
