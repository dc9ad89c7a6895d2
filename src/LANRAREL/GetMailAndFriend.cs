/*
 * Sends a role id, a friend list version and a client session id as protocol 433. Unlike most
 * requests here, friend_ver sits between roleid and uclient_sid in the byte layout, and unmarshal
 * reads the fields in exactly that order.
 */
namespace LANRAREL
{
    public class GetMailAndFriend : Protocol
    {
        public long roleid; //role id
        /// <summary>
        /// Copied and serialized as a plain int; GetMailAndFriend_Re has a field with the same name
        /// and type.
        /// </summary>
        public int friend_ver; //friend version
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 433;

        public GetMailAndFriend() : base(433)
        {
            roleid = 0;
            friend_ver = 0;
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetMailAndFriend o = new GetMailAndFriend();

            o.roleid = this.roleid;
            o.friend_ver = this.friend_ver;
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.friend_ver);
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.friend_ver);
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
