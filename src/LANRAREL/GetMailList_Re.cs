/*
 * Returns the mail list as protocol 403: a return code, the role id, the client session id and a
 * vector of mail headers. marshal writes them in that order, and unmarshal reads them back in the
 * same order into the existing header vector. Clone copies the three numbers and clones the
 * vector.
 */
namespace LANRAREL
{
    public class GetMailList_Re : Protocol
    {
        public int retcode; //return code
        public long roleid; //role id
        public uint uclient_sid; //client session id
        /// <summary>
        /// Created in the constructor; unmarshal passes it without ref, so decoding writes into
        /// this instance.
        /// </summary>
        public global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MailHeader> mail_list; 
        

        public const int PROTOCOL_TYPE = 403;

        public GetMailList_Re() : base(403)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            mail_list = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MailHeader>();
            
        }
        
        public override object Clone()
        {
            GetMailList_Re o = new GetMailList_Re();

            o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.mail_list = (global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MailHeader>) this.mail_list.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_list);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.mail_list);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // Allows up to 163840, far more than the 2048 of GetMail_Re, which carries a single
            // mail; 163841 gives false.
            return size <= 163840;
        }
    }
}
