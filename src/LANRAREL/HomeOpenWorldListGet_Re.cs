/*
 * Carries uclient_sid and an IntVector named open_world_list for message type 1544. The int is
 * written first and the vector second, and they are read in the same order. The constructor
 * supplies an empty vector, and Clone gives the copy the vector's own Clone result.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeOpenWorldListGet_Re : Protocol
    {
        public int uclient_sid;
        public LANRAREL.Common.IntVector open_world_list;
        public const int PROTOCOL_TYPE = 1544;

        public HomeOpenWorldListGet_Re()
            : base(PROTOCOL_TYPE)
        {
            uclient_sid = 0;
            open_world_list = new LANRAREL.Common.IntVector();
        }

        public override object Clone()
        {
            HomeOpenWorldListGet_Re ret = new HomeOpenWorldListGet_Re();
            ret.uclient_sid = this.uclient_sid;
            ret.open_world_list = (LANRAREL.Common.IntVector)this.open_world_list.Clone();
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.uclient_sid);
            os.marshal(this.open_world_list);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.uclient_sid);
            // There is no ref here, so the IntVector object in the field must exist before
            // unmarshal runs.
            os.unmarshal(this.open_world_list);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // The limit is 1024 whatever the list length; negative sizes also pass.
            return size < 0 || size <= 1024;
        }

    }
}
