/*
 * Holds two byte fields, caste and item_count, written and read in that order by marshal and
 * unmarshal. Clone copies both values. Instances of this type form the skill_info list inside
 * LeagueInfo.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueCasteSkillItemInfo : LANRAREL.Common.MarshalData
    {
        public LeagueCasteSkillItemInfo ()
        {
            caste = 0;
            item_count = 0;
        }

        public override object Clone ()
        {
            LeagueCasteSkillItemInfo o = new LeagueCasteSkillItemInfo ();
            o.caste = this.caste;
            o.item_count = this.item_count;
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.caste);
            os.marshal (this.item_count);
            return os;
        }

        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.caste);
            os.unmarshal (ref this.item_count);
            return os;
        }

        public byte caste;
        public byte item_count;
    }
}
