/*
 * Message type 990 holding retcode, roleid, target_rid, uclient_sid, token, altar_id and
 * sacrifice_tid, with no only_query field. marshal writes all seven in declaration order,
 * unmarshal reads them in the same order and Clone copies each one.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class HelpSacrifice_Re : Protocol
    {
        public int retcode;
        public long roleid;
        public long target_rid;
        public uint uclient_sid;
        public int token;
        /// <summary>
        /// altar_id is the only one-byte field here, sitting between the int token and the int
        /// sacrifice_tid, so a width change in any of them shifts every later field.
        /// </summary>
        public byte altar_id;
        public int sacrifice_tid;
        public const int PROTOCOL_TYPE = 990;
        public HelpSacrifice_Re() : base(990)
        {
            retcode = 0;
            roleid = 0;
            target_rid = 0;
            uclient_sid = 0;
            token = 0;
            altar_id = 0;
            sacrifice_tid = 0;
        }
        public override object Clone()
        {
            HelpSacrifice_Re v = new HelpSacrifice_Re();
            v.retcode = retcode;
            v.roleid = roleid;
            v.target_rid = target_rid;
            v.uclient_sid = uclient_sid;
            v.token = token;
            v.altar_id = altar_id;
            v.sacrifice_tid = sacrifice_tid;
            return v;
        }
        /// <summary>
        /// Changing a field's type changes how many bytes it takes on the wire, so marshal and
        /// unmarshal must change together.
        /// </summary>
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(target_rid);
            os.marshal(uclient_sid);
            os.marshal(token);
            os.marshal(altar_id);
            os.marshal(sacrifice_tid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref retcode);
            os.unmarshal(ref roleid);
            os.unmarshal(ref target_rid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(ref token);
            os.unmarshal(ref altar_id);
            os.unmarshal(ref sacrifice_tid);
            return os;
        }
        /// <summary>
        /// Same 64 limit as type 989; negatives pass.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 64;
        }
    }
}
