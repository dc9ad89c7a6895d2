/*
 * Pairs a byte caste with an Octets name and moves both through an OctetsStream, caste first.
 * Clone gives the copy its own name via Octets.Clone. Instances of this type form the castenames
 * list inside LeagueInfo.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueCasteNameInfo : LANRAREL.Common.MarshalData
    {
        public LeagueCasteNameInfo ()
        {
            caste = 0;
            name = new LANRAREL.Common.Octets ();
        }

        public override object Clone ()
        {
            LeagueCasteNameInfo o = new LeagueCasteNameInfo ();
            o.caste = this.caste;
            o.name = (LANRAREL.Common.Octets)this.name.Clone ();
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.caste);
            os.marshal (this.name);
            return os;
        }

        /// <summary>
        /// name is filled in place, so the constructor's empty Octets must exist before this runs.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.caste);
            os.unmarshal (this.name);
            return os;
        }

        public byte caste;
        public LANRAREL.Common.Octets name;
    }
}
