/*
 * Wraps a single LeagueMessageInfo record as message type 932. The constructor creates it,
 * unmarshal reads into it without ref, and Clone assigns its own Clone result.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class LeagueBroadcast : Protocol
    {
        public LANRAREL.Rpcdata.LeagueMessageInfo msginfo;
        public const int PROTOCOL_TYPE = 932;

        public LeagueBroadcast()
            : base(PROTOCOL_TYPE)
        {
            msginfo = new LANRAREL.Rpcdata.LeagueMessageInfo();
        }

        public override object Clone()
        {
            LeagueBroadcast ret = new LeagueBroadcast();
            ret.msginfo = (LANRAREL.Rpcdata.LeagueMessageInfo)this.msginfo.Clone();
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.msginfo);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(this.msginfo);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Allows sizes up to 10240, above the 128 to 1024 limits of the other league and home
            // messages here apart from the visitor message types; negative sizes also pass.
            return size < 0 || size <= 10240;
        }

    }
}
