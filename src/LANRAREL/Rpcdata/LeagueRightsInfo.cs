/*
 * Pairs a byte caste with a long rights value and copies them through an OctetsStream, caste
 * first. Instances of this type form the rights list inside LeagueInfo.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueRightsInfo : LANRAREL.Common.MarshalData
    {
        public LeagueRightsInfo ()
        {
            caste = 0;
            rights = 0;
        }

        public override object Clone ()
        {
            LeagueRightsInfo o = new LeagueRightsInfo ();
            o.caste = this.caste;
            o.rights = this.rights;
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.caste);
            os.marshal (this.rights);
            return os;
        }

        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.caste);
            os.unmarshal (ref this.rights);
            return os;
        }

        public byte caste;
        /// <summary>
        /// rights is a long, so it uses the long overload on the wire.
        /// </summary>
        public long rights;
    }
}
