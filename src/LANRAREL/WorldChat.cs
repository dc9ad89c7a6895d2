/*
 * A protocol message of type 112 carrying channel, emotion and src_vip bytes, a roleid and three
 * Octets fields, name, msg and data, serialized in that order; SizePolicy accepts sizes up to
 * 1024.
 */
using System;
using LANRAREL.Common;
namespace LANRAREL
{
    public class WorldChat : Protocol
    {
        /// <summary>
        /// Must equal the 112 passed to the base constructor; the two values are set separately.
        /// </summary>
        public const int PROTOCOL_TYPE = 112;

        public byte channel;
        public byte emotion;
        public byte src_vip;
        public long roleid;
        public LANRAREL.Common.Octets name;
        public LANRAREL.Common.Octets msg;
        public LANRAREL.Common.Octets data;

        /// <summary>
        /// The three Octets are allocated here so unmarshal can fill them in place.
        /// </summary>
        public WorldChat() : base(112) { channel = (byte)0;emotion = (byte)0;src_vip = (byte)0;roleid = (long)0;name = new LANRAREL.Common.Octets();msg = new LANRAREL.Common.Octets();data = new LANRAREL.Common.Octets();}
        public override System.Object Clone()
        {
            WorldChat ret = new WorldChat();
            ret.channel = this.channel;
            ret.emotion = this.emotion;
            ret.src_vip = this.src_vip;
            ret.roleid = this.roleid;
            ret.name = (LANRAREL.Common.Octets)this.name.Clone();
            ret.msg = (LANRAREL.Common.Octets)this.msg.Clone();
            ret.data = (LANRAREL.Common.Octets)this.data.Clone();
            return ret;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(channel);
            os.marshal(emotion);
            os.marshal(src_vip);
            os.marshal(roleid);
            // name, msg and data are written in this order, and unmarshal reads the three Octets
            // back in the same order.
            os.marshal(name);
            os.marshal(msg);
            os.marshal(data);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.channel);
            os.unmarshal(ref this.emotion);
            os.unmarshal(ref this.src_vip);
            os.unmarshal(ref this.roleid);
            os.unmarshal(this.name);
            os.unmarshal(this.msg);
            os.unmarshal(this.data);
            return os;
        }
        /// <summary>
        /// Returns true for any size of at most 1024, negatives included, and false above it: 1024
        /// gives true, 1025 gives false.
        /// </summary>
        internal override bool SizePolicy(int size) { return size< 0 || !(size> 1024); }
    }
}
