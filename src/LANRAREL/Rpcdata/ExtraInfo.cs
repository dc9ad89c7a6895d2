/*
 * Holds roleid, blonline, level, prof, name, gender, line_id and world_tid, copied with a cloned
 * name and serialized in declaration order.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class ExtraInfo : LANRAREL.Common.MarshalData
    {
        public long roleid;
        public sbyte blonline;
        public byte level;
        public byte prof;
        public LANRAREL.Common.Octets name;
        public byte gender;
        public int line_id;
        public int world_tid;

        /// <summary>
        /// Only name needs an object, created here for unmarshal to fill; every other field starts
        /// at zero.
        /// </summary>
        public ExtraInfo() { roleid = (long)0;blonline = (sbyte)0;level = (byte)0;prof = (byte)0;name = new LANRAREL.Common.Octets();gender = (byte)0;line_id = (int)0;world_tid = (int)0;}
        public override object Clone()
        {
            ExtraInfo ret = new ExtraInfo();
            ret.roleid = this.roleid;
            ret.blonline = this.blonline;
            ret.level = this.level;
            ret.prof = this.prof;
            ret.name = (LANRAREL.Common.Octets)this.name.Clone();
            ret.gender = this.gender;
            ret.line_id = this.line_id;
            ret.world_tid = this.world_tid;
            return ret;
        }
        /// <summary>
        /// The layout is BlackInfo's six fields followed by line_id and world_tid; EnemyInfo adds
        /// pktime after these.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(blonline);
            os.marshal(level);
            os.marshal(prof);
            os.marshal(name);
            os.marshal(gender);
            os.marshal(line_id);
            os.marshal(world_tid);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.blonline);
            os.unmarshal(ref this.level);
            os.unmarshal(ref this.prof);
            // name is read without ref into the existing Octets between the prof and gender bytes,
            // so its position must match marshal exactly.
            os.unmarshal(this.name);
            os.unmarshal(ref this.gender);
            os.unmarshal(ref this.line_id);
            os.unmarshal(ref this.world_tid);
            return os;
        }
    }
}
