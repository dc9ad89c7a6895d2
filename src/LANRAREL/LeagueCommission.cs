/*
 * Encodes message type 922 from roleid, uclient_sid, target_player_id and the byte caste, in that
 * order for both marshal and unmarshal. Clone copies all four values. Its layout matches
 * LeagueAuditApply, with caste in place of bAgree.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class LeagueCommission : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        public long target_player_id;
        /// <summary>
        /// Declared byte, so caste ranges from 0 to 255.
        /// </summary>
        public byte caste;
        public const int PROTOCOL_TYPE = 922;

        public LeagueCommission()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            target_player_id = 0;
            caste = 0;
        }

        public override object Clone()
        {
            LeagueCommission ret = new LeagueCommission();
            ret.roleid = this.roleid;
            ret.uclient_sid = this.uclient_sid;
            ret.target_player_id = this.target_player_id;
            ret.caste = this.caste;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.target_player_id);
            os.marshal(this.caste);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.target_player_id);
            os.unmarshal(ref this.caste);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 128; for example, 129 returns false.
            return size < 0 || size <= 128;
        }

    }
}
