/*
 * Carries roleid, uclient_sid and a LeagueMemberInfo record as message type 955, and marshal and
 * unmarshal handle them in that order. The nested record is created in the constructor so
 * unmarshal can read into it without ref. Clone gives the copy member_info's own Clone result and
 * copies the two value fields.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class LeagueAddMember : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        public LANRAREL.Rpcdata.LeagueMemberInfo member_info;
        public const int PROTOCOL_TYPE = 955;

        public LeagueAddMember()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            member_info = new LANRAREL.Rpcdata.LeagueMemberInfo();
        }

        public override object Clone()
        {
            LeagueAddMember ret = new LeagueAddMember();
            ret.roleid = this.roleid;
            ret.uclient_sid = this.uclient_sid;
            ret.member_info = (LANRAREL.Rpcdata.LeagueMemberInfo)this.member_info.Clone();
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.member_info);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            // member_info is read last and into the existing instance, matching its last position
            // in marshal.
            os.unmarshal(this.member_info);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes and for sizes up to 512.
            return size < 0 || size <= 512;
        }

    }
}
