/*
 * Returns one page of league member entries as protocol 947: a role id, a client session id, the
 * page number, a page total and a vector of member records. marshal writes the four numbers before
 * the vector and unmarshal reads them back in that same order. Clone copies the numbers and clones
 * the vector.
 */
namespace LANRAREL
{
    public class GetLeagueMemberInfo_Re : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        public uint page; 
        /// <summary>
        /// Read and written as a plain uint next to page; this class keeps no relation between the
        /// two values.
        /// </summary>
        public uint page_total; 
        /// <summary>
        /// Passed without ref to unmarshal, so the vector made in the constructor is the one that
        /// receives the decoded members.
        /// </summary>
        public global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.LeagueMemberInfo> members; 
        

        public const int PROTOCOL_TYPE = 947;

        public GetLeagueMemberInfo_Re() : base(947)
        {
            roleid = 0;
            uclient_sid = 0;
            page = 0;
            page_total = 0;
            members = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.LeagueMemberInfo>();
            
        }
        
        public override object Clone()
        {
            GetLeagueMemberInfo_Re o = new GetLeagueMemberInfo_Re();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.page = this.page;
            o.page_total = this.page_total;
            // The cast is needed because Clone returns object.
            o.members = (global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.LeagueMemberInfo>) this.members.Clone();
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.page);
            os.marshal(this.page_total);
            os.marshal(this.members);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.page);
            os.unmarshal(ref this.page_total);
            os.unmarshal(this.members);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // The limit of 40960 is the largest among the league messages in this group; 40960
            // passes and 40961 fails.
            return size <= 40960;
        }
    }
}
