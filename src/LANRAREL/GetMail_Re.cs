/*
 * Returns one full mail as protocol 405 with a return code, the role id, the client session id and
 * a Mail object. marshal and unmarshal handle the three numbers first and the Mail last. Clone
 * copies the numbers and clones the Mail.
 */
namespace LANRAREL
{
    public class GetMail_Re : Protocol
    {
        public int retcode; //return code
        public long roleid; //role id
        public uint uclient_sid; //client session id
        /// <summary>
        /// Created in the constructor and filled in place by unmarshal, which passes it without
        /// ref.
        /// </summary>
        public global::LANRAREL.Rpcdata.Mail mail; //dest mail
        

        public const int PROTOCOL_TYPE = 405;

        public GetMail_Re() : base(405)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            mail = new global::LANRAREL.Rpcdata.Mail();
            
        }
        
        public override object Clone()
        {
            GetMail_Re o = new GetMail_Re();

            o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            // Cast back from object because Clone returns object.
            o.mail = (global::LANRAREL.Rpcdata.Mail) this.mail.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.mail);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 2048; 2049 gives false.
            return size <= 2048;
        }
    }
}
