/*
 * Mirrors GetMessage_Re field for field under protocol 438: a return code, both role ids, a vector
 * of message records, then the client session id. Because the session id is written after the
 * vector, unmarshal reaches it only once the vector has been consumed. Clone copies the numbers
 * and clones the vector.
 */
namespace LANRAREL
{
    public class GetNewMessage_Re : Protocol
    {
        public int retcode; 
        public long roleid; //role id
        public long opposite_roleid; //opposite role id
        /// <summary>
        /// Created in the constructor and filled in place by unmarshal, which takes it without ref.
        /// </summary>
        public global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo> messages; 
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 438;

        public GetNewMessage_Re() : base(438)
        {
            retcode = 0;
            roleid = 0;
            opposite_roleid = 0;
            messages = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo>();
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetNewMessage_Re o = new GetNewMessage_Re();

            o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.opposite_roleid = this.opposite_roleid;
            // Cast from object because Clone returns object; the copy holds this result rather
            // than the original reference.
            o.messages = (global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo>) this.messages.Clone();
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.opposite_roleid);
            os.marshal(this.messages);
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.opposite_roleid);
            os.unmarshal(this.messages);
            os.unmarshal(ref this.uclient_sid);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // Allows up to 1048576, the same as GetMessage_Re; 1048577 gives false.
            return size <= 1048576;
        }
    }
}
