/*
 * Describes one role by roleid, blonline, level, prof, name and gender, and serializes them in
 * that order; name is the only reference field and is cloned rather than shared.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class BlackInfo : LANRAREL.Common.MarshalData
    {
        public long roleid;
        public sbyte blonline;
        public byte level;
        public byte prof;
        public LANRAREL.Common.Octets name;
        public byte gender;

        /// <summary>
        /// name is created here because unmarshal reads into the existing Octets rather than
        /// replacing it.
        /// </summary>
        public BlackInfo() { roleid = (long)0;blonline = (sbyte)0;level = (byte)0;prof = (byte)0;name = new LANRAREL.Common.Octets();gender = (byte)0;}
        public override object Clone()
        {
            BlackInfo ret = new BlackInfo();
            ret.roleid = this.roleid;
            ret.blonline = this.blonline;
            ret.level = this.level;
            ret.prof = this.prof;
            ret.name = (LANRAREL.Common.Octets)this.name.Clone();
            ret.gender = this.gender;
            return ret;
        }
        /// <summary>
        /// This sequence matches the first six fields of EnemyInfo and ExtraInfo, so the three
        /// types share a common leading layout.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(blonline);
            os.marshal(level);
            os.marshal(prof);
            os.marshal(name);
            os.marshal(gender);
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
            return os;
        }
    }
}
