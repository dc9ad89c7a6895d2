/*
 * Has the same fields and byte layout as GetMessage but travels as protocol 437: role id, opposite
 * role id, then client session id. Clone copies the three values, and marshal and unmarshal keep
 * that order.
 */
namespace LANRAREL
{
    public class GetNewMessage : Protocol
    {
        public long roleid; //role id
        public long opposite_roleid; //opposite role id
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 437;

        /// <summary>
        /// This 437 must match PROTOCOL_TYPE; within this class, the type number is the only
        /// difference from GetMessage.
        /// </summary>
        public GetNewMessage() : base(437)
        {
            roleid = 0;
            opposite_roleid = 0;
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetNewMessage o = new GetNewMessage();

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
