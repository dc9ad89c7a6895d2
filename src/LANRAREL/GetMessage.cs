/*
 * Asks for messages between a role and an opposite role as protocol 435, sending the two role ids
 * and then the client session id. Clone copies the three values directly, and unmarshal reads them
 * in the same order marshal writes them.
 */
namespace LANRAREL
{
    public class GetMessage : Protocol
    {
        public long roleid; //role id
        /// <summary>
        /// Same long type as roleid and placed right after it, so the two must not be swapped in
        /// only one of marshal or unmarshal.
        /// </summary>
        public long opposite_roleid; //opposite role id
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 435;

        public GetMessage() : base(435)
        {
            roleid = 0;
            opposite_roleid = 0;
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetMessage o = new GetMessage();

            o.roleid = this.roleid;
            o.opposite_roleid = this.opposite_roleid;
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.opposite_roleid);
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.opposite_roleid);
            os.unmarshal(ref this.uclient_sid);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 128; 129 gives false.
            return size <= 128;
        }
    }
}
