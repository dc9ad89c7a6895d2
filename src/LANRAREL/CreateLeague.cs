/*
 * Holds message 900 (roleid, uclient_sid, a byte cost_type and an Octets league_name) and writes
 * and reads these fields to and from an OctetsStream in that order. Clone copies the three values
 * and calls Clone on league_name.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class CreateLeague : Protocol
    {
        public const int PROTOCOL_TYPE = 900;
        public CreateLeague() : base(900) { }
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// cost_type is a byte, so the byte overloads of marshal and unmarshal handle it.
        /// </summary>
        public byte cost_type;
        public Octets league_name = new Octets();


        public override object Clone()
        {
            CreateLeague instance = new CreateLeague();
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            instance.cost_type = this.cost_type;
            instance.league_name = (Octets)this.league_name.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.cost_type);
            os.marshal(this.league_name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.cost_type);
            os.unmarshal(this.league_name);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 256 passes and 257 fails.
            return size <= 256;
        }
    }
}
