/*
 * Holds message 225 (accountid, roleid, uclient_sid, cash_add and a vector of ChargeAwardInfo
 * entries) and converts it to and from an OctetsStream. marshal and unmarshal use one fixed field
 * order. Clone copies the numbers and calls Clone on accountid and on the award vector.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class ChargeAwardNotify : Protocol
    {
        public const int PROTOCOL_TYPE = 225;
        public ChargeAwardNotify() : base(225) { }
        public Octets accountid = new Octets();
        public long roleid;
        public uint uclient_sid;
        public int cash_add;
        /// <summary>
        /// Created at declaration, so Clone and marshal on a fresh instance work on an empty vector
        /// rather than null.
        /// </summary>
        public RpcDataVector<ChargeAwardInfo> award = new RpcDataVector<ChargeAwardInfo>();


        public override object Clone()
        {
            ChargeAwardNotify instance = new ChargeAwardNotify();
            instance.accountid = (Octets)this.accountid.Clone();
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            instance.cash_add = this.cash_add;
            instance.award = (RpcDataVector<ChargeAwardInfo>)this.award.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.accountid);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.cash_add);
            os.marshal(this.award);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(this.accountid);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.cash_add);
            // The award vector is read last, after the four fields before it.
            os.unmarshal(this.award);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Allows sizes up to 10240; 10241 gives false.
            return size <= 10240;
        }
    }
}
