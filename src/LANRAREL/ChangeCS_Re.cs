/*
 * Holds message 755, a reply carrying retcode, accountid, roleid, flag, platform_type, random,
 * dst_cluster_id and uclient_sid, and converts it to and from an OctetsStream. marshal and
 * unmarshal walk the fields in the same declared order. The two Octets fields are passed as the
 * existing objects, and the numeric ones are passed by ref. Clone calls Clone on both Octets
 * fields rather than sharing them.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class ChangeCS_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 755;
        public ChangeCS_Re() : base(755) { }
        public int retcode;
        public Octets accountid = new Octets();
        public long roleid;
        /// <summary>
        /// flag is a byte, so the byte overloads of marshal and unmarshal handle it; widening the
        /// type would change which call runs.
        /// </summary>
        public byte flag;
        public int platform_type;
        public Octets random = new Octets();
        /// <summary>
        /// 要跳转到哪个集群
        /// </summary>
        public int dst_cluster_id;
        public uint uclient_sid;


        public override object Clone()
        {
            ChangeCS_Re instance = new ChangeCS_Re();
            instance.retcode = this.retcode;
            instance.accountid = (Octets)this.accountid.Clone();
            instance.roleid = this.roleid;
            instance.flag = this.flag;
            instance.platform_type = this.platform_type;
            instance.random = (Octets)this.random.Clone();
            instance.dst_cluster_id = this.dst_cluster_id;
            instance.uclient_sid = this.uclient_sid;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.accountid);
            os.marshal(this.roleid);
            os.marshal(this.flag);
            os.marshal(this.platform_type);
            os.marshal(this.random);
            os.marshal(this.dst_cluster_id);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(this.accountid);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.flag);
            os.unmarshal(ref this.platform_type);
            os.unmarshal(this.random);
            os.unmarshal(ref this.dst_cluster_id);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // The cap here is 256, lower than most messages in this set; 256 passes and 257 fails.
            return size <= 256;
        }
    }
}
