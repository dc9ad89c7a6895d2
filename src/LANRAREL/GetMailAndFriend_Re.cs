/*
 * Returns mail and friend state as protocol 434: a return code, the role id, the friend version,
 * three counts, a vector of friend records, a vector of messages and, last, the client session id.
 * marshal and unmarshal traverse the nine fields in declaration order. As a result, uclient_sid
 * follows both variable-length vectors in the stream and can only be read after them. Clone copies
 * the numeric fields directly and clones both vectors.
 */
namespace LANRAREL
{
    public class GetMailAndFriend_Re : Protocol
    {
        public int retcode; 
        public long roleid; //role id
        public int friend_ver; //friend version
        /// <summary>
        /// These three counts are plain ints filled by whoever builds the message; nothing in this
        /// class ties them to the lengths of friends or messages.
        /// </summary>
        public int unread_mail_count; 
        public int temp_friend_count; 
        public int black_count; 
        /// <summary>
        /// Both vectors are created in the constructor and filled in place by unmarshal, which
        /// passes them without ref.
        /// </summary>
        public global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.FriendInfo> friends; 
        public global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo> messages; 
        public uint uclient_sid; //client session id
        
        public const int PROTOCOL_TYPE = 434;

        public GetMailAndFriend_Re() : base(434)
        {
            retcode = 0;
            roleid = 0;
            friend_ver = 0;
            unread_mail_count = 0;
            temp_friend_count = 0;
            black_count = 0;
            friends = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.FriendInfo>();
            messages = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo>();
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetMailAndFriend_Re o = new GetMailAndFriend_Re();

            o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.friend_ver = this.friend_ver;
            o.unread_mail_count = this.unread_mail_count;
            o.temp_friend_count = this.temp_friend_count;
            o.black_count = this.black_count;
            o.friends = (global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.FriendInfo>) this.friends.Clone();
            o.messages = (global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.MessageInfo>) this.messages.Clone();
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.friend_ver);
            os.marshal(this.unread_mail_count);
            os.marshal(this.temp_friend_count);
            os.marshal(this.black_count);
            os.marshal(this.friends);
            os.marshal(this.messages);
            // Written after the vectors. Moving it here without the same move in unmarshal would
            // make the two sides disagree on the layout.
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.friend_ver);
            os.unmarshal(ref this.unread_mail_count);
            os.unmarshal(ref this.temp_friend_count);
            os.unmarshal(ref this.black_count);
            os.unmarshal(this.friends);
            os.unmarshal(this.messages);
            os.unmarshal(ref this.uclient_sid);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // Allows up to 1048576, the same limit as GetMessage_Re and GetNewMessage_Re; 1048577
            // fails.
            return size <= 1048576;
        }
    }
}
