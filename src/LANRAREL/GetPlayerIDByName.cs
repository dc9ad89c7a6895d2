/*
 * Message type 136 carrying a role name as Octets, uclient_sid and reason. marshal and unmarshal
 * move the three fields through an OctetsStream in one order, and Clone copies them, taking
 * rolename from the Octets' own Clone.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPlayerIDByName : Protocol
    {
        public LANRAREL.Common.Octets rolename;
        public uint uclient_sid;
        public int reason;
        public const int PROTOCOL_TYPE = 136;
        public GetPlayerIDByName() : base(136)
        {
            rolename = new LANRAREL.Common.Octets();
            uclient_sid = 0;
            reason = 0;
        }
        public override object Clone()
        {
            GetPlayerIDByName v = new GetPlayerIDByName();
            v.rolename = (LANRAREL.Common.Octets)rolename.Clone();
            v.uclient_sid = uclient_sid;
            v.reason = reason;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            // rolename is passed straight to marshal with no Marshal cast, unlike the vector
            // fields in the other messages, so whichever overload takes Octets applies.
            os.marshal(rolename);
            os.marshal(uclient_sid);
            os.marshal(reason);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(rolename);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(ref reason);
            return os;
        }
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 128;
        }
    }
}
