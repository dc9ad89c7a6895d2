/*
 * Replies as protocol 130 with a return code, the role id, the client session id and a single
 * ElsePlayerBaseInfo record, while the request carries a vector. marshal and unmarshal keep that
 * order, and Clone copies the numbers and clones the record.
 */
namespace LANRAREL
{
    public class GetPlayerBaseInfo_Re : Protocol
    {
        public int retcode; 
        public long roleid; //role id
        public uint uclient_sid; //client session id
        /// <summary>
        /// Created in the constructor; unmarshal fills it in place because it is passed without
        /// ref.
        /// </summary>
        public global::LANRAREL.Rpcdata.ElsePlayerBaseInfo player; 
        

        public const int PROTOCOL_TYPE = 130;

        public GetPlayerBaseInfo_Re() : base(130)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            player = new global::LANRAREL.Rpcdata.ElsePlayerBaseInfo();
            
        }
        
        public override object Clone()
        {
            GetPlayerBaseInfo_Re o = new GetPlayerBaseInfo_Re();

            o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.player = (global::LANRAREL.Rpcdata.ElsePlayerBaseInfo) this.player.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.player);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.player);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 2048; 2049 gives false.
            return size <= 2048;
        }
    }
}
