/*
 * Requests the league map list as protocol 986 and carries only a role id and a client session id.
 * Clone copies both, and marshal and unmarshal handle roleid before uclient_sid.
 */
namespace LANRAREL
{
    /// <summary>
    /// 请求联赛地图列表
    /// </summary>
    public class GetLeagueWarMapList : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        

        public const int PROTOCOL_TYPE = 986;

        /// <summary>
        /// This 986 and PROTOCOL_TYPE must agree; the reply class GetLeagueWarMapList_Re uses 987.
        /// </summary>
        public GetLeagueWarMapList() : base(986)
        {
            roleid = 0;
            uclient_sid = 0;
            
        }
        
        public override object Clone()
        {
            GetLeagueWarMapList o = new GetLeagueWarMapList();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            

            return os;
            
        }
        
        /// <summary>
        /// True for sizes up to 64; 65 or more gives false.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 64;
        }
    }
}
