/*
 * Message type 1539 carrying a role id followed by five sbyte flags: is_couple, is_friend,
 * is_league, is_team and is_strange. marshal and unmarshal move them in exactly this order, and
 * Clone copies all six fields.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class HomeAccessUpdate : Protocol
    {
        public long roleid;
        /// <summary>
        /// The flags are signed bytes, so each goes through the stream's sbyte overload and can
        /// hold any value from -128 to 127, not only 0 and 1.
        /// </summary>
        public sbyte is_couple;
        public sbyte is_friend;
        public sbyte is_league;
        public sbyte is_team;
        public sbyte is_strange;
        public const int PROTOCOL_TYPE = 1539;
        public HomeAccessUpdate() : base(1539)
        {
            roleid = 0;
            is_couple = 0;
            is_friend = 0;
            is_league = 0;
            is_team = 0;
            is_strange = 0;
        }
        public override object Clone()
        {
            HomeAccessUpdate v = new HomeAccessUpdate();
            v.roleid = roleid;
            v.is_couple = is_couple;
            v.is_friend = is_friend;
            v.is_league = is_league;
            v.is_team = is_team;
            v.is_strange = is_strange;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(is_couple);
            os.marshal(is_friend);
            os.marshal(is_league);
            os.marshal(is_team);
            os.marshal(is_strange);
            return os;
        }
        /// <summary>
        /// The five flags are told apart only by position, so reordering them in one method but not
        /// the other would swap their meanings.
        /// </summary>
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref is_couple);
            os.unmarshal(ref is_friend);
            os.unmarshal(ref is_league);
            os.unmarshal(ref is_team);
            os.unmarshal(ref is_strange);
            return os;
        }
        /// <summary>
        /// Up to 1024 accepted; negatives pass.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 1024;
        }
    }
}
