/*
 * Carries a role id, a client session id, a mail id and a VitalRoleData attachment block as
 * protocol 406. The three numbers are serialized before vdata and read back in the same order.
 * Clone gives the copy the result of vdata.Clone.
 */
namespace LANRAREL
{
    public class GetMailAttach : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        public ushort mail_id; //mail id
        /// <summary>
        /// Constructed in the constructor so that unmarshal, which takes it without ref, has an
        /// instance to fill.
        /// </summary>
        public global::LANRAREL.Rpcdata.VitalRoleData vdata; //attachment
        

        public const int PROTOCOL_TYPE = 406;

        public GetMailAttach() : base(406)
        {
            roleid = 0;
            uclient_sid = 0;
            mail_id = 0;
            vdata = new global::LANRAREL.Rpcdata.VitalRoleData();
            
        }
        
        public override object Clone()
        {
            GetMailAttach o = new GetMailAttach();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.mail_id = this.mail_id;
            // The cast is needed because Clone returns object.
            o.vdata = (global::LANRAREL.Rpcdata.VitalRoleData) this.vdata.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_id);
            os.marshal(this.vdata);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.mail_id);
            os.unmarshal(this.vdata);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 409600, far above the 128 allowed for GetMail; 409601 gives
            // false.
            return size <= 409600;
        }
    }
}
