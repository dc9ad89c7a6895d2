/*
 * Sends a single role id as protocol 33; marshal and unmarshal handle just that one long, and
 * Clone copies it.
 */
namespace LANRAREL
{
    public class GetLineList : Protocol
    {
        public long roleid; //角色ID
        

        /// <summary>
        /// Must match the 33 passed to the base constructor below.
        /// </summary>
        public const int PROTOCOL_TYPE = 33;

        public GetLineList() : base(33)
        {
            roleid = 0;
            
        }
        
        public override object Clone()
        {
            GetLineList o = new GetLineList();

            o.roleid = this.roleid;
            

            return o;
        }
        public override global::LANRAREL.Common.OctetsStream marshal(global::LANRAREL.Common.OctetsStream os)
        { 
            os.marshal(this.roleid);
            

            return os;
        }

        public override global::LANRAREL.Common.OctetsStream unmarshal( global::LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            

            return os;
            
        }
        
        internal override bool SizePolicy(int size)
        {
            // True for sizes up to 64; 65 and above give false.
            return size <= 64;
        }
    }
}
