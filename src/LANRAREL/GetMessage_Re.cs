/*
 * Replies with messages for a role pair as protocol 436: a return code, both role ids, a vector of
 * message records and the client session id. The session id comes after the vector in the stream,
 * so unmarshal must finish the vector before it can read uclient_sid. Clone copies the numbers and
 * clones the vector.
 */
namespace LANRAREL
{
    public class GetMessage_Re : Protocol
    {
        public int retcode; 
        public long roleid; //role id
        public long opposite_roleid; //opposite role id
        /// <summary>
        /// Created in the constructor; unmarshal passes it without ref and fills this instance.
        /// </summary>
        public global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo> messages; 
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 436;

        public GetMessage_Re() : base(436)
        {
            retcode = 0;
            roleid = 0;
            opposite_roleid = 0;
            messages = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo>();
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetMessage_Re o = new GetMessage_Re();

            o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.opposite_roleid = this.opposite_roleid;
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
            // Allows up to 1048576, the same limit as GetMailAndFriend_Re and GetNewMessage_Re.
            return size <= 1048576;
        }
    }
}
