/*
 * Carries a return code, the requesting role, the target role and the client session id as
 * protocol 887. All four are value types, so Clone is a field-by-field copy. unmarshal reads each
 * with ref in the order retcode, requestor, target, uclient_sid, which is the order marshal writes
 * them.
 */
namespace LANRAREL
{
    public class GetMarriedResponse : Protocol
    {
        public int retcode; //返回值
        /// <summary>
        /// requestor and target are adjacent longs, so changing their order in only one of marshal
        /// or unmarshal would exchange the two roles on decode.
        /// </summary>
        public long requestor; //申请者
        public long target; //目标
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 887;

        public GetMarriedResponse() : base(887)
        {
            retcode = 0;
            requestor = 0;
            target = 0;
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetMarriedResponse o = new GetMarriedResponse();

            o.retcode = this.retcode;
            o.requestor = this.requestor;
            o.target = this.target;
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.requestor);
            os.marshal(this.target);
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.requestor);
            os.unmarshal(ref this.target);
            os.unmarshal(ref this.uclient_sid);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 512; 513 gives false.
            return size <= 512;
        }
    }
}
