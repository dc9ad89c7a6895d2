/*
 * Carries the seven fields of message type 1536 and converts them to and from an OctetsStream. The
 * constructor zeroes the numeric fields and gives both Octets fields fresh empty instances. Clone
 * builds a new object and copies each field, cloning the Octets ones. marshal writes the fields in
 * one fixed order and unmarshal reads them back in that same order, so the two lists must change
 * together.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeAnnouncementQuery_Re : Protocol
    {
        public int uclient_sid;
        public sbyte retcode;
        public long roleid;
        public LANRAREL.Common.Octets data;
        public LANRAREL.Common.Octets league_name;
        public byte prof;
        public byte gender;
        /// <summary>
        /// Passed to the base Protocol constructor, so every instance reports this type code.
        /// </summary>
        public const int PROTOCOL_TYPE = 1536;

        public HomeAnnouncementQuery_Re()
            : base(PROTOCOL_TYPE)
        {
            uclient_sid = 0;
            retcode = 0;
            roleid = 0;
            data = new LANRAREL.Common.Octets();
            league_name = new LANRAREL.Common.Octets();
            prof = 0;
            gender = 0;
        }

        public override object Clone()
        {
            HomeAnnouncementQuery_Re ret = new HomeAnnouncementQuery_Re();
            ret.uclient_sid = this.uclient_sid;
            ret.retcode = this.retcode;
            ret.roleid = this.roleid;
            // Assigns the Octets field's own Clone result rather than the original reference, so
            // the copy and this object do not hold the same field instance.
            ret.data = (LANRAREL.Common.Octets)this.data.Clone();
            ret.league_name = (LANRAREL.Common.Octets)this.league_name.Clone();
            ret.prof = this.prof;
            ret.gender = this.gender;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.uclient_sid);
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.data);
            os.marshal(this.league_name);
            os.marshal(this.prof);
            os.marshal(this.gender);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            // The Octets fields are passed without ref, so unmarshal works on the instance already
            // in the field; the constructor's new Octets makes sure one is there.
            os.unmarshal(this.data);
            os.unmarshal(this.league_name);
            os.unmarshal(ref this.prof);
            os.unmarshal(ref this.gender);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for any negative size and for sizes up to 1024; for example, 1024 gives
            // true and 1025 gives false.
            return size < 0 || size <= 1024;
        }

    }
}
