/*
 * Carries a role id, a client session id and a league summary as protocol 958, and converts them
 * to and from an OctetsStream or copies them through Clone. marshal and unmarshal walk the three
 * fields in the same order, so that order fixes the byte layout.
 */
namespace LANRAREL
{
    public class GetLeagueBriefInfo_Re : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        /// <summary>
        /// Created in the constructor because unmarshal passes it without ref, so unmarshal fills
        /// this object in place and cannot assign a new one.
        /// </summary>
        public global::LANRAREL.Rpcdata.LeagueBriefInfo league_info; 
        

        public const int PROTOCOL_TYPE = 958;

        /// <summary>
        /// The literal 958 must stay equal to PROTOCOL_TYPE, because the constructor does not use
        /// the constant.
        /// </summary>
        public GetLeagueBriefInfo_Re() : base(958)
        {
            roleid = 0;
            uclient_sid = 0;
            league_info = new global::LANRAREL.Rpcdata.LeagueBriefInfo();
            
        }
        
        public override object Clone()
        {
            GetLeagueBriefInfo_Re o = new GetLeagueBriefInfo_Re();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            // Goes through the summary's own Clone instead of sharing the reference, then casts
            // back from object.
            o.league_info = (global::LANRAREL.Rpcdata.LeagueBriefInfo) this.league_info.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.league_info);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.league_info);
            

            return os;
            
        }
        
        /// <summary>
        /// Returns true only for sizes up to 512 inclusive, so 512 gives true and 513 gives false.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 512;
        }
    }
}
