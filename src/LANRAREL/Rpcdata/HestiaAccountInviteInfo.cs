/*
 * Holds one invite record: an Octets accountid followed by an int time, a long roleid and an int
 * status. marshal and unmarshal walk those four fields in the same order, and Clone gives the copy
 * its own accountid through Octets.Clone.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class HestiaAccountInviteInfo : LANRAREL.Common.MarshalData
    {
        public HestiaAccountInviteInfo ()
        {
            accountid = new LANRAREL.Common.Octets ();
            time = 0;
            roleid = 0;
            status = 0;
        }

        public override object Clone ()
        {
            HestiaAccountInviteInfo o = new HestiaAccountInviteInfo ();
            o.accountid = (LANRAREL.Common.Octets)this.accountid.Clone ();
            o.time = this.time;
            o.roleid = this.roleid;
            o.status = this.status;
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.accountid);
            os.marshal (this.time);
            os.marshal (this.roleid);
            os.marshal (this.status);
            return os;
        }

        /// <summary>
        /// accountid comes first on the wire here, ahead of the numeric fields. It is filled in
        /// place through the instance made in the constructor, so the constructor's allocation must
        /// stay.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (this.accountid);
            os.unmarshal (ref this.time);
            os.unmarshal (ref this.roleid);
            os.unmarshal (ref this.status);
            return os;
        }

        public LANRAREL.Common.Octets accountid;
        public int time;
        public long roleid;
        public int status;
    }
}
