/*
 * Holds a role's roleid, blonline, level, prof, name and gender plus line_id, world_tid and
 * pktime, serialized in that order; this is ExtraInfo's layout with pktime appended.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class EnemyInfo : LANRAREL.Common.MarshalData
    {
        public long roleid;
        public sbyte blonline;
        public byte level;
        public byte prof;
        public LANRAREL.Common.Octets name;
        public byte gender;
        public int line_id;
        public int world_tid;
        public int pktime;

        /// <summary>
        /// name is created here so unmarshal can fill it in place; all other fields start at zero.
        /// </summary>
        public EnemyInfo() { roleid = (long)0;blonline = (sbyte)0;level = (byte)0;prof = (byte)0;name = new LANRAREL.Common.Octets();gender = (byte)0;line_id = (int)0;world_tid = (int)0;pktime = (int)0;}
        public override object Clone()
        {
            EnemyInfo ret = new EnemyInfo();
            ret.roleid = this.roleid;
            ret.blonline = this.blonline;
            ret.level = this.level;
            ret.prof = this.prof;
            ret.name = (LANRAREL.Common.Octets)this.name.Clone();
            ret.gender = this.gender;
            ret.line_id = this.line_id;
            ret.world_tid = this.world_tid;
            ret.pktime = this.pktime;
            return ret;
        }
        /// <summary>
        /// The first six fields follow BlackInfo's order and the first eight follow ExtraInfo's, so
        /// keeping them aligned keeps the shared leading layout identical.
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
            os.marshal(pktime);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.blonline);
            os.unmarshal(ref this.level);
            os.unmarshal(ref this.prof);
            os.unmarshal(this.name);
            os.unmarshal(ref this.gender);
            os.unmarshal(ref this.line_id);
            os.unmarshal(ref this.world_tid);
            // pktime is the final value, so a stream written by ExtraInfo's marshal ends before
            // the point where this read expects it.
            os.unmarshal(ref this.pktime);
            return os;
        }
    }
}
