/*
 * Message type 1568 carrying a role id, a one-byte gender and uclient_sid; marshal and unmarshal
 * move them in that order through an OctetsStream, and Clone copies all three.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetRandomRoleName : Protocol
    {
        public long roleid;
        public byte gender;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 1568;
        public GetRandomRoleName() : base(1568)
        {
            roleid = 0;
            gender = 0;
            uclient_sid = 0;
        }
        public override object Clone()
        {
            GetRandomRoleName v = new GetRandomRoleName();
            v.roleid = roleid;
            v.gender = gender;
            v.uclient_sid = uclient_sid;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            // gender is a byte, so the stream's byte overload writes it, unlike the long and uint
            // fields around it.
            os.marshal(gender);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref gender);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Up to 1024 allowed; negatives pass.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 1024;
        }
    }
}
