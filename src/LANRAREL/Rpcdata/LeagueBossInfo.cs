/*
 * Holds two byte counters and copies them through an OctetsStream in the order kill_nums,
 * call_nums. The same order is used by both marshal and unmarshal. Instances of this type form the
 * boss_infos list inside LeagueInfo.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueBossInfo : LANRAREL.Common.MarshalData
    {
        public LeagueBossInfo ()
        {
            kill_nums = 0;
            call_nums = 0;
        }

        public override object Clone ()
        {
            LeagueBossInfo o = new LeagueBossInfo ();
            o.kill_nums = this.kill_nums;
            o.call_nums = this.call_nums;
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.kill_nums);
            os.marshal (this.call_nums);
            return os;
        }

        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.kill_nums);
            os.unmarshal (ref this.call_nums);
            return os;
        }

        public byte kill_nums;
        public byte call_nums;
    }
}
