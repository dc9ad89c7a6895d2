/*
 * Packs two long ids, an Octets content field and an int trigger_type into message type 1561, in
 * that order for both marshal and unmarshal. The constructor gives content an empty Octets so
 * unmarshal has an instance to read into. Clone assigns content's own Clone result instead of the
 * shared reference.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeSetVisitorMessage : Protocol
    {
        public long owner_id;
        public long visitor_id;
        public LANRAREL.Common.Octets content;
        /// <summary>
        /// Written and read last, after content, in both marshal and unmarshal.
        /// </summary>
        public int trigger_type;
        public const int PROTOCOL_TYPE = 1561;

        public HomeSetVisitorMessage()
            : base(PROTOCOL_TYPE)
        {
            owner_id = 0;
            visitor_id = 0;
            content = new LANRAREL.Common.Octets();
            trigger_type = 0;
        }

        public override object Clone()
        {
            HomeSetVisitorMessage ret = new HomeSetVisitorMessage();
            ret.owner_id = this.owner_id;
            ret.visitor_id = this.visitor_id;
            ret.content = (LANRAREL.Common.Octets)this.content.Clone();
            ret.trigger_type = this.trigger_type;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.owner_id);
            os.marshal(this.visitor_id);
            os.marshal(this.content);
            os.marshal(this.trigger_type);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.owner_id);
            os.unmarshal(ref this.visitor_id);
            os.unmarshal(this.content);
            os.unmarshal(ref this.trigger_type);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Shares the 409600 limit of HomeGetVisitorMessage and its reply; negative sizes also
            // return true.
            return size < 0 || size <= 409600;
        }

    }
}
