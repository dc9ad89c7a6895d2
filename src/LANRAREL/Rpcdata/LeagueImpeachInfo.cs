/*
 * Holds a single long roleid that marshal writes and unmarshal reads back through an OctetsStream.
 * Instances of this type form the impeach_infos list inside LeagueInfo.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueImpeachInfo : LANRAREL.Common.MarshalData
    {
        public LeagueImpeachInfo ()
        {
            roleid = 0;
        }

        public override object Clone ()
        {
            LeagueImpeachInfo o = new LeagueImpeachInfo ();
            o.roleid = this.roleid;
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.roleid);
            return os;
        }

        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.roleid);
            return os;
        }

        public long roleid;
    }
}
