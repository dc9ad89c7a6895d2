/*
 * Message type 989 carrying two role ids, roleid and target_rid, an int token and two one-byte
 * fields, altar_id and only_query. marshal writes them in that order and unmarshal reads them back
 * the same way; Clone copies all five.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class HelpSacrifice : Protocol
    {
        public long roleid;
        public long target_rid;
        public int token;
        public byte altar_id;
        /// <summary>
        /// only_query is a byte, not a bool, so it travels as one byte through the byte overload.
        /// </summary>
        public byte only_query;
        public const int PROTOCOL_TYPE = 989;
        public HelpSacrifice() : base(989)
        {
            roleid = 0;
            target_rid = 0;
            token = 0;
            altar_id = 0;
            only_query = 0;
        }
        public override object Clone()
        {
            HelpSacrifice v = new HelpSacrifice();
            v.roleid = roleid;
            v.target_rid = target_rid;
            v.token = token;
            v.altar_id = altar_id;
            v.only_query = only_query;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(target_rid);
            os.marshal(token);
            os.marshal(altar_id);
            os.marshal(only_query);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref target_rid);
            os.unmarshal(ref token);
            os.unmarshal(ref altar_id);
            os.unmarshal(ref only_query);
            return os;
        }
        /// <summary>
        /// Limit is 64, the smallest among these messages; a negative size passes too.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 64;
        }
    }
}
