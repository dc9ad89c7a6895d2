/*
 * Serializes reply type 915, which repeats the four fields of LeagueAuditApply in the same order
 * and puts a uint retcode in front of them. marshal and unmarshal share that order, and Clone
 * copies all five values. Because retcode leads, a stream written by one of these two types cannot
 * be read by the other without every field shifting.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class LeagueAuditApply_Re : Protocol
    {
        /// <summary>
        /// Declared uint, so retcode cannot be negative, unlike the int or sbyte retcode fields
        /// elsewhere in this set.
        /// </summary>
        public uint retcode;
        public long roleid;
        public uint uclient_sid;
        public long apply_player_id;
        public byte bAgree;
        public const int PROTOCOL_TYPE = 915;

        public LeagueAuditApply_Re()
            : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            apply_player_id = 0;
            bAgree = 0;
        }

        public override object Clone()
        {
            LeagueAuditApply_Re ret = new LeagueAuditApply_Re();
            ret.retcode = this.retcode;
            ret.roleid = this.roleid;
            ret.uclient_sid = this.uclient_sid;
            ret.apply_player_id = this.apply_player_id;
            ret.bAgree = this.bAgree;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.apply_player_id);
            os.marshal(this.bAgree);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.apply_player_id);
            os.unmarshal(ref this.bAgree);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Uses the same 128 limit as LeagueAuditApply; negative sizes also return true.
            return size < 0 || size <= 128;
        }

    }
}
