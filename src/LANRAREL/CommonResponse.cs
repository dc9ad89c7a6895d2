/*
 * Holds message 37 (an int channel_id followed by ten Octets fields) and converts it to and from
 * an OctetsStream. marshal writes channel_id, then the ten Octets in declaration order, and
 * unmarshal reads them back in that same order. Because the ten Octets share one type, moving one
 * in only marshal or only unmarshal would not fail but would put each value into the wrong field.
 * Clone copies channel_id and calls Clone on each Octets field.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class CommonResponse : Protocol
    {
        public const int PROTOCOL_TYPE = 37;
        public CommonResponse() : base(37) { }
        public int channel_id;
        /// <summary>
        /// Each Octets field is created at declaration, so an empty instance can be marshalled or
        /// cloned without meeting a null.
        /// </summary>
        public Octets uid = new Octets();
        public Octets token = new Octets();
        public Octets device = new Octets();
        public Octets os_info = new Octets();
        public Octets mac = new Octets();
        public Octets device_token = new Octets();
        public Octets app_id = new Octets();
        public Octets provider_type = new Octets();
        public Octets provider_key = new Octets();
        public Octets time_stamp = new Octets();


        public override object Clone()
        {
            CommonResponse instance = new CommonResponse();
            instance.channel_id = this.channel_id;
            instance.uid = (Octets)this.uid.Clone();
            instance.token = (Octets)this.token.Clone();
            instance.device = (Octets)this.device.Clone();
            instance.os_info = (Octets)this.os_info.Clone();
            instance.mac = (Octets)this.mac.Clone();
            instance.device_token = (Octets)this.device_token.Clone();
            instance.app_id = (Octets)this.app_id.Clone();
            instance.provider_type = (Octets)this.provider_type.Clone();
            instance.provider_key = (Octets)this.provider_key.Clone();
            instance.time_stamp = (Octets)this.time_stamp.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.channel_id);
            os.marshal(this.uid);
            os.marshal(this.token);
            os.marshal(this.device);
            os.marshal(this.os_info);
            os.marshal(this.mac);
            os.marshal(this.device_token);
            os.marshal(this.app_id);
            os.marshal(this.provider_type);
            os.marshal(this.provider_key);
            os.marshal(this.time_stamp);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // channel_id is the only field read by ref; the Octets fields that follow are passed
            // as the objects already in place.
            os.unmarshal(ref this.channel_id);
            os.unmarshal(this.uid);
            os.unmarshal(this.token);
            os.unmarshal(this.device);
            os.unmarshal(this.os_info);
            os.unmarshal(this.mac);
            os.unmarshal(this.device_token);
            os.unmarshal(this.app_id);
            os.unmarshal(this.provider_type);
            os.unmarshal(this.provider_key);
            os.unmarshal(this.time_stamp);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // 2048 passes and 2049 fails.
            return size <= 2048;
        }
    }
}
