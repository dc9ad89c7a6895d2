/*
 * Holds message 901 (retcode, roleid, uclient_sid and a LeagueInfo) and writes and reads these to
 * and from an OctetsStream in that order. Clone copies the numbers and calls Clone on league_info,
 * casting the result back to LeagueInfo.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030
using LANRAREL.Rpcdata;

namespace LANRAREL
{
    public class CreateLeague_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 901;
        public CreateLeague_Re() : base(901) { }
        /// <summary>
        /// retcode is a uint here rather than an int, so it goes through the uint overloads of
        /// marshal and unmarshal.
        /// </summary>
        public uint retcode;
        public long roleid;
        public uint uclient_sid;
        public LeagueInfo league_info = new LeagueInfo();


        public override object Clone()
        {
            CreateLeague_Re instance = new CreateLeague_Re();
            instance.retcode = this.retcode;
            instance.roleid = this.roleid;
            instance.uclient_sid = this.uclient_sid;
            instance.league_info = (LeagueInfo)this.league_info.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.league_info);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(this.league_info);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // The cap is 1048576; that size passes and 1048577 fails.
            return size <= 1048576;
        }
    }
}
