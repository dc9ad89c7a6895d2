/*
 * Message type 132 holding an int result, a role id, uclient_sid and two LongVectors, playerlist
 * and CRClist. marshal writes these five fields in declaration order and unmarshal reads them back
 * in that same order, so the two lists are told apart only by their position on the wire.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPlayerBaseInfoCRC_Re : Protocol
    {
        public int result;
        public long roleid;
        public uint uclient_sid;
        public LANRAREL.Common.LongVector playerlist;
        public LANRAREL.Common.LongVector CRClist;
        public const int PROTOCOL_TYPE = 132;
        public GetPlayerBaseInfoCRC_Re() : base(132)
        {
            result = 0;
            roleid = 0;
            uclient_sid = 0;
            playerlist = new LANRAREL.Common.LongVector();
            CRClist = new LANRAREL.Common.LongVector();
        }
        public override object Clone()
        {
            GetPlayerBaseInfoCRC_Re v = new GetPlayerBaseInfoCRC_Re();
            v.result = result;
            v.roleid = roleid;
            v.uclient_sid = uclient_sid;
            v.playerlist = (LANRAREL.Common.LongVector)playerlist.Clone();
            v.CRClist = (LANRAREL.Common.LongVector)CRClist.Clone();
            return v;
        }
        /// <summary>
        /// Field order here must match unmarshal exactly; swapping the two vector lines in one
        /// method only would read playerlist data into CRClist.
        /// </summary>
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(result);
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal((LANRAREL.Common.Marshal)playerlist);
            os.marshal((LANRAREL.Common.Marshal)CRClist);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref result);
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal((LANRAREL.Common.Marshal)playerlist);
            os.unmarshal((LANRAREL.Common.Marshal)CRClist);
            return os;
        }
        /// <summary>
        /// Accepts sizes up to 4096, twice the 2048 allowed for type 131; any negative size also
        /// passes.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 4096;
        }
    }
}
