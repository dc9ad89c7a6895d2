/*
 * Requests base information as protocol 129, sending the role id, the client session id and then a
 * LongVector named playerlist. Clone copies the two numbers and clones the vector. unmarshal reads
 * the vector last, into the instance made by the constructor.
 */
namespace LANRAREL
{
    public class GetPlayerBaseInfo : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        public global::LANRAREL.Common.LongVector playerlist; 
        
        

        public const int PROTOCOL_TYPE = 129;

        public GetPlayerBaseInfo() : base(129)
        {
            roleid = 0;
            uclient_sid = 0;
	    // Must exist before unmarshal runs, since that call passes it without ref and cannot
	    // replace it.
	    playerlist=new global::LANRAREL.Common.LongVector();
            
        }
        
        public override object Clone()
        {
            GetPlayerBaseInfo o = new GetPlayerBaseInfo();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
	    o.playerlist=(global::LANRAREL.Common.LongVector)this.playerlist.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
	    os.marshal(this.playerlist);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
	    os.unmarshal(this.playerlist);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 2048; 2049 gives false.
            return size <= 2048;
        }
    }
}
