/*
 * Reports the outcome of taking a mail attachment as protocol 407, with a return code, the mail
 * id, a receiver role id and the client session id. All four fields are value types, so Clone
 * copies them directly, and unmarshal reads each with ref in the order marshal writes them.
 */
namespace LANRAREL
{
    public class GetMailAttach_Re : Protocol
    {
        public int retcode; //return code
        public ushort mail_id; //mail id
        /// <summary>
        /// A long like the roleid fields elsewhere, but it sits after mail_id in the layout.
        /// </summary>
        public long new_receiver; //whom mail directed to
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 407;

        public GetMailAttach_Re() : base(407)
        {
            retcode = 0;
            mail_id = 0;
            new_receiver = 0;
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetMailAttach_Re o = new GetMailAttach_Re();

            o.retcode = this.retcode;
            o.mail_id = this.mail_id;
            o.new_receiver = this.new_receiver;
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.mail_id);
            os.marshal(this.new_receiver);
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.mail_id);
            os.unmarshal(ref this.new_receiver);
            os.unmarshal(ref this.uclient_sid);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes up to 2048; 2049 gives false.
            return size <= 2048;
        }
    }
}
