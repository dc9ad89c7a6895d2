/*
 * Holds message 430 (retcode, roleid, target_roleid, uclient_sid and a mail_ids list) and converts
 * it to and from an OctetsStream. marshal writes the five fields in a fixed order, and unmarshal
 * reads them back in that same order, so the two methods must always be changed together.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class BlockPlayerMail_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 430;
        /// <summary>
        /// The literal passed here must stay equal to PROTOCOL_TYPE, because the two are written
        /// separately.
        /// </summary>
        public BlockPlayerMail_Re() : base(430) { }
        public int retcode;
        public long roleid;
        public long target_roleid;
        public uint uclient_sid;
        public UShortVector mail_ids = new UShortVector();


        public override object Clone()
        {
            BlockPlayerMail_Re instance = new BlockPlayerMail_Re();
            instance.retcode = this.retcode;
            instance.roleid = this.roleid;
            instance.target_roleid = this.target_roleid;
            instance.uclient_sid = this.uclient_sid;
            // Calls Clone on the list instead of assigning the same reference to the copy.
            instance.mail_ids = (LANRAREL.Common.UShortVector)this.mail_ids.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.target_roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_ids);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.target_roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.mail_ids);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // A size of 4096 or less gives true; 4097 gives false.
            return size <= 4096;
        }
    }
}
