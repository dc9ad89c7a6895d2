/*
 * Requests the mail list as protocol 402 with only a role id and a client session id; Clone copies
 * both and the fields are serialized roleid first.
 */
namespace LANRAREL
{
    public class GetMailList : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        

        /// <summary>
        /// Paired numerically with the reply GetMailList_Re, which uses 403.
        /// </summary>
        public const int PROTOCOL_TYPE = 402;

        public GetMailList() : base(402)
        {
            roleid = 0;
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetMailList o = new GetMailList();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            

            return os;
            
        }
        
        /// <summary>
        /// True for sizes up to 128; 129 and above give false.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
