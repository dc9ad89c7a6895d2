/*
 * Replies to the map list request as protocol 987 with a return code, the role id, the client
 * session id and an IntVector of map entries. The fields are marshalled and unmarshalled in
 * declaration order, retcode first. Clone gives the copy the result of the vector's own Clone.
 */
namespace LANRAREL
{
    /// <summary>
    /// 请求联赛地图列表回复
    /// </summary>
    public class GetLeagueWarMapList_Re : Protocol
    {
        public int retcode; 
        public long roleid; //role id
        public uint uclient_sid; //client session id
        /// <summary>
        /// Created in the constructor; unmarshal takes it without ref and so fills this same
        /// instance.
        /// </summary>
        public global::LANRAREL.Common.IntVector maps_tid; 
        

        public const int PROTOCOL_TYPE = 987;

        public GetLeagueWarMapList_Re() : base(987)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            maps_tid = new global::LANRAREL.Common.IntVector();
            
        }
        
        public override object Clone()
        {
            GetLeagueWarMapList_Re o = new GetLeagueWarMapList_Re();

            o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.maps_tid = (global::LANRAREL.Common.IntVector) this.maps_tid.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.maps_tid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            // retcode leads the layout here, while the request starts with roleid.
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.maps_tid);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes of at most 1024, so 1024 passes and 1025 fails.
            return size <= 1024;
        }
    }
}
