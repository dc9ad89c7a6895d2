/*
 * Holds message 996 (a roleid plus an Octets data block) and converts both to and from an
 * OctetsStream in that order. Clone copies roleid and calls Clone on data.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class ClientLogReport : Protocol
    {
        public const int PROTOCOL_TYPE = 996;
        public ClientLogReport() : base(996) { }
        public long roleid;
        public Octets data = new Octets();


        public override object Clone()
        {
            ClientLogReport instance = new ClientLogReport();
            instance.roleid = this.roleid;
            instance.data = (Octets)this.data.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(this.data);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // The cap is 102400, far above the other messages shown; 102400 passes and 102401
            // fails.
            return size <= 102400;
        }
    }
}
