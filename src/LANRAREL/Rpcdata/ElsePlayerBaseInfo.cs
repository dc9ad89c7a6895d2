/*
 * Holds a role's id, Octets accountid and name, rename_time, gender, prof, branch, skin_id, a
 * nested RoleItem weapon and spouse and league ids, preceded by a version byte. marshal writes a
 * literal 1 in the version slot instead of the field, while unmarshal stores whatever byte it
 * reads into version.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class ElsePlayerBaseInfo : LANRAREL.Common.MarshalData
    {
        public byte version;
        public long id;
        public LANRAREL.Common.Octets accountid;
        public LANRAREL.Common.Octets name;
        public ushort rename_time;
        public byte gender;
        public byte prof;
        public byte branch;
        public ushort skin_id;
        public RoleItem weapon;
        public long spouse_id;
        public long league_id;

        /// <summary>
        /// accountid, name and weapon are allocated here because unmarshal fills them in place; the
        /// rest start at zero.
        /// </summary>
        public ElsePlayerBaseInfo() { version = (byte)0;id = (long)0;accountid = new LANRAREL.Common.Octets();name = new LANRAREL.Common.Octets();rename_time = (ushort)0;gender = (byte)0;prof = (byte)0;branch = (byte)0;skin_id = (ushort)0;weapon = new RoleItem();spouse_id = (long)0;league_id = (long)0;}
        public override object Clone()
        {
            ElsePlayerBaseInfo ret = new ElsePlayerBaseInfo();
            ret.version = this.version;
            ret.id = this.id;
            ret.accountid = (LANRAREL.Common.Octets)this.accountid.Clone();
            ret.name = (LANRAREL.Common.Octets)this.name.Clone();
            ret.rename_time = this.rename_time;
            ret.gender = this.gender;
            ret.prof = this.prof;
            ret.branch = this.branch;
            ret.skin_id = this.skin_id;
            // weapon is copied through RoleItem.Clone rather than by assigning this instance's
            // reference.
            ret.weapon = (RoleItem)this.weapon.Clone();
            ret.spouse_id = this.spouse_id;
            ret.league_id = this.league_id;
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            // The version byte is always written as 1, whatever the version field holds: setting
            // version to 5 and marshaling still sends 1.
            os.marshal((byte)1);
            os.marshal(id);
            os.marshal(accountid);
            os.marshal(name);
            os.marshal(rename_time);
            os.marshal(gender);
            os.marshal(prof);
            os.marshal(branch);
            os.marshal(skin_id);
            os.marshal(weapon);
            os.marshal(spouse_id);
            os.marshal(league_id);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            // version receives the stream's first byte, so an instance read from this class's own
            // marshal output has version 1.
            os.unmarshal(ref this.version);
            os.unmarshal(ref this.id);
            os.unmarshal(this.accountid);
            os.unmarshal(this.name);
            os.unmarshal(ref this.rename_time);
            os.unmarshal(ref this.gender);
            os.unmarshal(ref this.prof);
            os.unmarshal(ref this.branch);
            os.unmarshal(ref this.skin_id);
            os.unmarshal(this.weapon);
            os.unmarshal(ref this.spouse_id);
            os.unmarshal(ref this.league_id);
            return os;
        }
    }
}
