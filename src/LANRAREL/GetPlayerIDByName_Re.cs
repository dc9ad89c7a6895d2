/*
 * Message type 137 holding retcode, uclient_sid, rolename, roleid and reason. Unlike type 136,
 * rolename comes after uclient_sid here, and marshal and unmarshal must both keep this
 * retcode-first order; Clone copies each field, cloning rolename.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPlayerIDByName_Re : Protocol
    {
        public int retcode;
        public uint uclient_sid;
        public LANRAREL.Common.Octets rolename;
        public long roleid;
        public int reason;
        public const int PROTOCOL_TYPE = 137;
        public GetPlayerIDByName_Re() : base(137)
        {
            retcode = 0;
            uclient_sid = 0;
            rolename = new LANRAREL.Common.Octets();
            roleid = 0;
            reason = 0;
        }
        public override object Clone()
        {
            GetPlayerIDByName_Re v = new GetPlayerIDByName_Re();
            v.retcode = retcode;
            v.uclient_sid = uclient_sid;
            v.rolename = (LANRAREL.Common.Octets)rolename.Clone();
            v.roleid = roleid;
            v.reason = reason;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(uclient_sid);
            os.marshal(rolename);
            os.marshal(roleid);
            os.marshal(reason);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref retcode);
            os.unmarshal(ref uclient_sid);
            // rolename is passed without ref, so unmarshal works on the instance created in the
            // constructor.
            os.unmarshal(rolename);
            os.unmarshal(ref roleid);
            os.unmarshal(ref reason);
            return os;
        }
        /// <summary>
        /// Cap of 128, the same as type 136's; negative sizes also pass.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 128;
        }
    }
}
