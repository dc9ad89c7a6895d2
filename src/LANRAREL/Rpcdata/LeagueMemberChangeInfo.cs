/*
 * Records a member's changed values in seven fields, with no name or other Octets. Every field is
 * a value type, so Clone is a plain field-by-field copy and unmarshal reads each field by ref.
 * marshal and unmarshal share the order roleid, level, offline_time, caste, status, contribution,
 * contribution_total.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueMemberChangeInfo : LANRAREL.Common.MarshalData
    {
        public LeagueMemberChangeInfo ()
        {
            roleid = 0;
            level = 0;
            offline_time = 0;
            caste = 0;
            status = 0;
            contribution = 0;
            contribution_total = 0;
        }

        public override object Clone ()
        {
            LeagueMemberChangeInfo o = new LeagueMemberChangeInfo ();
            o.roleid = this.roleid;
            o.level = this.level;
            o.offline_time = this.offline_time;
            o.caste = this.caste;
            o.status = this.status;
            o.contribution = this.contribution;
            o.contribution_total = this.contribution_total;
            return o;
        }

        /// <summary>
        /// Each field's declared type selects its overload. level is a ushort, caste is a byte, and
        /// the three counters are uints, so changing any type changes the layout.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.roleid);
            os.marshal (this.level);
            os.marshal (this.offline_time);
            os.marshal (this.caste);
            os.marshal (this.status);
            os.marshal (this.contribution);
            os.marshal (this.contribution_total);
            return os;
        }

        /// <summary>
        /// Must read in marshal's exact order. contribution and contribution_total share a type, so
        /// swapping them would decode without error but exchange their values.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.roleid);
            os.unmarshal (ref this.level);
            os.unmarshal (ref this.offline_time);
            os.unmarshal (ref this.caste);
            os.unmarshal (ref this.status);
            os.unmarshal (ref this.contribution);
            os.unmarshal (ref this.contribution_total);
            return os;
        }

        public long roleid;
        public ushort level;
        public long offline_time;
        public byte caste;
        public uint status;
        public uint contribution;
        public uint contribution_total;
    }
}
