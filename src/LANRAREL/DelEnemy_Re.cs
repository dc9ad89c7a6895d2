/*
 * Holds message 821 (just retcode and uclient_sid) and writes and reads these to and from an
 * OctetsStream in that order. Clone copies both values.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class DelEnemy_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 821;
        public DelEnemy_Re() : base(821) { }
        public int retcode;
        /// <summary>
        /// Unlike DelFriend_Re, this reply carries no role ids, only the code and uclient_sid.
        /// </summary>
        public uint uclient_sid;


        public override object Clone()
        {
            DelEnemy_Re instance = new DelEnemy_Re();
            instance.retcode = this.retcode;
            instance.uclient_sid = this.uclient_sid;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 128 passes and 129 fails.
            return size <= 128;
        }
    }
}
