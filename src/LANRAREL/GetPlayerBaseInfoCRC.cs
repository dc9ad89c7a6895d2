/*
 * Message type 131 carrying a role id, a uclient_sid and a LongVector named playerlist. marshal
 * and unmarshal move the three fields through an OctetsStream in one fixed order, and Clone builds
 * a fresh message with the same values.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPlayerBaseInfoCRC : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        public LANRAREL.Common.LongVector playerlist;
        public const int PROTOCOL_TYPE = 131;
        /// <summary>
        /// The base constructor takes the same number as PROTOCOL_TYPE; keep the two in step if
        /// either changes.
        /// </summary>
        public GetPlayerBaseInfoCRC() : base(131)
        {
            roleid = 0;
            uclient_sid = 0;
            playerlist = new LANRAREL.Common.LongVector();
        }
        public override object Clone()
        {
            GetPlayerBaseInfoCRC v = new GetPlayerBaseInfoCRC();
            v.roleid = roleid;
            v.uclient_sid = uclient_sid;
            // playerlist comes from the vector's own Clone rather than sharing the reference with
            // the source message.
            v.playerlist = (LANRAREL.Common.LongVector)playerlist.Clone();
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal((LANRAREL.Common.Marshal)playerlist);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal((LANRAREL.Common.Marshal)playerlist);
            return os;
        }
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 2048;
        }
    }
}
