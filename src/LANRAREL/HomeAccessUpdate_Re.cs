/*
 * Message type 1540 holding uclient_sid, retcode and the same five sbyte flags as type 1539, in
 * that order. marshal and unmarshal follow it exactly, and Clone copies all seven fields.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class HomeAccessUpdate_Re : Protocol
    {
        /// <summary>
        /// uclient_sid is declared long here, unlike the uint used in the other messages in this
        /// document, so it goes through the long overload and takes that width on the wire;
        /// changing its type changes the position of every later field.
        /// </summary>
        public long uclient_sid;
        public int retcode;
        /// <summary>
        /// The flags follow retcode in the order couple, friend, league, team, strange, matching
        /// type 1539.
        /// </summary>
        public sbyte is_couple;
        public sbyte is_friend;
        public sbyte is_league;
        public sbyte is_team;
        public sbyte is_strange;
        public const int PROTOCOL_TYPE = 1540;
        public HomeAccessUpdate_Re() : base(1540)
        {
            uclient_sid = 0;
            retcode = 0;
            is_couple = 0;
            is_friend = 0;
            is_league = 0;
            is_team = 0;
            is_strange = 0;
        }
        public override object Clone()
        {
            HomeAccessUpdate_Re v = new HomeAccessUpdate_Re();
            v.uclient_sid = uclient_sid;
            v.retcode = retcode;
            v.is_couple = is_couple;
            v.is_friend = is_friend;
            v.is_league = is_league;
            v.is_team = is_team;
            v.is_strange = is_strange;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(uclient_sid);
            os.marshal(retcode);
            os.marshal(is_couple);
            os.marshal(is_friend);
            os.marshal(is_league);
            os.marshal(is_team);
            os.marshal(is_strange);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref uclient_sid);
            os.unmarshal(ref retcode);
            os.unmarshal(ref is_couple);
            os.unmarshal(ref is_friend);
            os.unmarshal(ref is_league);
            os.unmarshal(ref is_team);
            os.unmarshal(ref is_strange);
            return os;
        }
        /// <summary>
        /// Up to 1024 accepted, and any negative size.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 1024;
        }
    }
}
