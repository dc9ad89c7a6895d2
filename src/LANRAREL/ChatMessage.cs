/*
 * Holds message 113 (three byte fields, src_roleid, and two Octets payloads, msg and data) and
 * converts it to and from an OctetsStream. marshal writes channel, emotion, src_vip, src_roleid,
 * msg and data in that order, and unmarshal reads them in the same order. Because the three bytes
 * share one type, reordering them in only one method would not fail but would swap their values on
 * the other side.
 */
using LANRAREL.Common;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class ChatMessage : Protocol
    {
        public const int PROTOCOL_TYPE = 113;
        public ChatMessage() : base(113) { }
        public byte channel;
        public byte emotion;
        public byte src_vip;
        public long src_roleid;
        public Octets msg = new Octets();
        public Octets data = new Octets();


        public override object Clone()
        {
            ChatMessage instance = new ChatMessage();
            instance.channel = this.channel;
            instance.emotion = this.emotion;
            instance.src_vip = this.src_vip;
            instance.src_roleid = this.src_roleid;
            instance.msg = (Octets)this.msg.Clone();
            // Clone is called on both payloads instead of assigning the same references.
            instance.data = (Octets)this.data.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.channel);
            os.marshal(this.emotion);
            os.marshal(this.src_vip);
            os.marshal(this.src_roleid);
            os.marshal(this.msg);
            os.marshal(this.data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.channel);
            os.unmarshal(ref this.emotion);
            os.unmarshal(ref this.src_vip);
            os.unmarshal(ref this.src_roleid);
            os.unmarshal(this.msg);
            os.unmarshal(this.data);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 1024 passes and 1025 fails.
            return size <= 1024;
        }
    }
}
