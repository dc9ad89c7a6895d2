/*
 * Holds a role id, a client session id and a page number as protocol 946. All three are plain
 * numbers, so Clone copies each field directly, and marshal and unmarshal move them in the fixed
 * order roleid, uclient_sid, page.
 */
namespace LANRAREL
{
    public class GetLeagueMemberInfo : Protocol
    {
        public long roleid; //role id
        public uint uclient_sid; //client session id
        /// <summary>
        /// Starts at 0 in the constructor; GetLeagueMemberInfo_Re carries a page field of the same
        /// type next to page_total.
        /// </summary>
        public uint page; 
        

        public const int PROTOCOL_TYPE = 946;

        public GetLeagueMemberInfo() : base(946)
        {
            roleid = 0;
            uclient_sid = 0;
            page = 0;
            
        }
        
        public override object Clone()
        {
            GetLeagueMemberInfo o = new GetLeagueMemberInfo();

            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.page = this.page;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.page);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            // All three fields are read with ref because they are value types, and the read order
            // must match marshal exactly.
            os.unmarshal(ref this.page);
            

            return os;
            
        }
        
        /// <summary>
        /// True for a size of at most 128; 129 or more gives false.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
