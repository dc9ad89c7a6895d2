/*
 * Message type 1569 holding a vector of RandomRoleName records followed by uclient_sid. marshal
 * writes the vector first and unmarshal reads it first, and Clone takes the vector from its own
 * Clone and copies the id.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GetRandomRoleName_Re : Protocol
    {
        /// <summary>
        /// Elements are Rpcdata.RandomRoleName; the vector is cast to Marshal when written or read.
        /// </summary>
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RandomRoleName> names;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 1569;
        public GetRandomRoleName_Re() : base(1569)
        {
            names = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RandomRoleName>();
            uclient_sid = 0;
        }
        public override object Clone()
        {
            GetRandomRoleName_Re v = new GetRandomRoleName_Re();
            v.names = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RandomRoleName>)names.Clone();
            v.uclient_sid = uclient_sid;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal((LANRAREL.Common.Marshal)names);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal((LANRAREL.Common.Marshal)names);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Same 1024 limit as type 1568; any negative size passes.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 1024;
        }
    }
}
