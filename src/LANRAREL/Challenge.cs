/*
 * Holds message type 1 (a nonce, server_time, timezone_bias and six version or mask values) and
 * converts it to and from an OctetsStream. marshal writes nonce first, then the eight numeric
 * fields in declaration order. unmarshal reads them in exactly that order, so any field that is
 * added, removed or moved has to be changed in both methods. Clone copies each value field and
 * calls Clone on nonce.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
#pragma warning disable 0162
#pragma warning disable 1030

namespace LANRAREL
{
    public class Challenge : Protocol
    {
        public const int PROTOCOL_TYPE = 1;
        /// <summary>
        /// Passes 1 to the base, matching PROTOCOL_TYPE; change both together.
        /// </summary>
        public Challenge() : base(1) { }
        /// <summary>
        /// Created here so that a new instance can be cloned or marshalled without a null nonce.
        /// </summary>
        public Octets nonce = new Octets();
        public int server_time;
        public int timezone_bias;
        public int version;
        public int data_data_version;
        public int data_struct_version;
        public int task_data_version;
        public int task_struct_version;
        /// <summary>
        /// func_mask is a long while the fields above it are int, so a different marshal and
        /// unmarshal overload handles it. Changing a field's type changes which overload runs.
        /// </summary>
        public long func_mask;


        public override object Clone()
        {
            Challenge instance = new Challenge();
            instance.nonce = (Octets)this.nonce.Clone();
            instance.server_time = this.server_time;
            instance.timezone_bias = this.timezone_bias;
            instance.version = this.version;
            instance.data_data_version = this.data_data_version;
            instance.data_struct_version = this.data_struct_version;
            instance.task_data_version = this.task_data_version;
            instance.task_struct_version = this.task_struct_version;
            instance.func_mask = this.func_mask;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.nonce);
            os.marshal(this.server_time);
            os.marshal(this.timezone_bias);
            os.marshal(this.version);
            os.marshal(this.data_data_version);
            os.marshal(this.data_struct_version);
            os.marshal(this.task_data_version);
            os.marshal(this.task_struct_version);
            os.marshal(this.func_mask);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(this.nonce);
            os.unmarshal(ref this.server_time);
            os.unmarshal(ref this.timezone_bias);
            os.unmarshal(ref this.version);
            os.unmarshal(ref this.data_data_version);
            os.unmarshal(ref this.data_struct_version);
            os.unmarshal(ref this.task_data_version);
            os.unmarshal(ref this.task_struct_version);
            os.unmarshal(ref this.func_mask);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Sizes up to 4096 give true; 4097 gives false.
            return size <= 4096;
        }
    }
}
