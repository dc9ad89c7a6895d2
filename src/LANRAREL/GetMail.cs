/*
 * Asks for one mail by a ushort mail id, together with the role id and client session id, as
 * protocol 404. Clone copies the three numbers, and marshal and unmarshal move them in the order
 * roleid, uclient_sid, mail_id.
 */
namespace LANRAREL
{
    public class GetMail : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        /// <summary>
        /// A ushort, so ids run from 0 to 65535; GetMailAttach and GetMailAttach_Re use the same
        /// type for mail_id.
        /// </summary>
        public ushort mail_id; //mail id
        

        public const int PROTOCOL_TYPE = 404;

        public GetMail() : base(404)
        {
            roleid = 0;
            uclient_sid = 0;
            mail_id = 0;
            
        }
        
        public override object Clone()
        {
            GetMail o = new GetMail();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.mail_id = this.mail_id;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_id);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.mail_id);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 128; 129 gives false.
            return size <= 128;
        }
    }
}
