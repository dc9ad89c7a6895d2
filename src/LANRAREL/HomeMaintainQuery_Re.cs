/*
 * Serializes message type 1538, a flat record of seven int fields led by retcode and uclient_sid.
 * Every field is a value type, so the constructor only zeroes them and Clone copies them one by
 * one with no nested Clone calls. marshal and unmarshal list the fields in the same order:
 * retcode, uclient_sid, time, money, statu, next_maintain_money, takeback_time. Reordering either
 * list without the other would shift every later value on read.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeMaintainQuery_Re : Protocol
    {
        /// <summary>
        /// retcode comes first here, unlike HomeAnnouncementQuery_Re, where uclient_sid leads.
        /// </summary>
        public int retcode;
        public int uclient_sid;
        public int time;
        public int money;
        public int statu;
        public int next_maintain_money;
        public int takeback_time;
        public const int PROTOCOL_TYPE = 1538;

        public HomeMaintainQuery_Re()
            : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            uclient_sid = 0;
            time = 0;
            money = 0;
            statu = 0;
            next_maintain_money = 0;
            takeback_time = 0;
        }

        public override object Clone()
        {
            HomeMaintainQuery_Re ret = new HomeMaintainQuery_Re();
            ret.retcode = this.retcode;
            ret.uclient_sid = this.uclient_sid;
            ret.time = this.time;
            ret.money = this.money;
            ret.statu = this.statu;
            ret.next_maintain_money = this.next_maintain_money;
            ret.takeback_time = this.takeback_time;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.uclient_sid);
            os.marshal(this.time);
            os.marshal(this.money);
            os.marshal(this.statu);
            os.marshal(this.next_maintain_money);
            os.marshal(this.takeback_time);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.time);
            os.unmarshal(ref this.money);
            os.unmarshal(ref this.statu);
            os.unmarshal(ref this.next_maintain_money);
            os.unmarshal(ref this.takeback_time);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes and for 0 through 1024.
            return size < 0 || size <= 1024;
        }

    }
}
