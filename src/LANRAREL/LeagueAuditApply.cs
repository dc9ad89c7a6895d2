/*
 * Encodes message type 914 from roleid, uclient_sid, apply_player_id and the byte bAgree, in that
 * order in both directions. Clone copies each value. The message carries two long ids, roleid and
 * apply_player_id, which must not be swapped between write and read.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class LeagueAuditApply : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        public long apply_player_id;
        /// <summary>
        /// Declared byte, so any value from 0 to 255 fits.
        /// </summary>
        public byte bAgree;
        public const int PROTOCOL_TYPE = 914;

        public LeagueAuditApply()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            apply_player_id = 0;
            bAgree = 0;
        }

        public override object Clone()
        {
            LeagueAuditApply ret = new LeagueAuditApply();
            ret.roleid = this.roleid;
            ret.uclient_sid = this.uclient_sid;
            ret.apply_player_id = this.apply_player_id;
            ret.bAgree = this.bAgree;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.apply_player_id);
            os.marshal(this.bAgree);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.apply_player_id);
            os.unmarshal(ref this.bAgree);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 128.
            return size < 0 || size <= 128;
        }

    }
}
