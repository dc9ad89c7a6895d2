/*
 * Message type 862 holding a role id, an int combo, a vector of PlayerPvpLadderEvent records and
 * uclient_sid. marshal and unmarshal keep that order, with uclient_sid placed after the vector
 * rather than right after roleid, and Clone copies the scalars and clones the vector.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetPvpladderRecord_Re : Protocol
    {
        public long roleid;
        public int combo;
        /// <summary>
        /// Elements are Rpcdata.PlayerPvpLadderEvent; the vector is cast to Marshal for both
        /// writing and reading.
        /// </summary>
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlayerPvpLadderEvent> events;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 862;
        public GetPvpladderRecord_Re() : base(862)
        {
            roleid = 0;
            combo = 0;
            events = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlayerPvpLadderEvent>();
            uclient_sid = 0;
        }
        public override object Clone()
        {
            GetPvpladderRecord_Re v = new GetPvpladderRecord_Re();
            v.roleid = roleid;
            v.combo = combo;
            v.events = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlayerPvpLadderEvent>)events.Clone();
            v.uclient_sid = uclient_sid;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(combo);
            os.marshal((LANRAREL.Common.Marshal)events);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref combo);
            os.unmarshal((LANRAREL.Common.Marshal)events);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Up to 10240 allowed; any negative size passes too.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 10240;
        }
    }
}
