/*
 * Rename request protocol carrying a role id, the new name as octets and a client sid, written and
 * read in the same fixed order.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    /// <summary>
    /// Asks the server to rename the role; RenameRole_Re answers.
    /// </summary>
    public class RenameRole : Protocol
    {
        public long roleid;
        public Octets new_name;
        public uint uclient_sid;
        /// <summary>
        /// Must equal the id passed to the base constructor.
        /// </summary>
        public const int PROTOCOL_TYPE = 147;
        public RenameRole() : base(147)
        {
            roleid = 0;
            new_name = new Octets();
            uclient_sid = 0;
        }
        public override object Clone()
        {
            RenameRole v = new RenameRole();
            v.roleid = roleid;
            v.new_name = (Octets)new_name.Clone();
            v.uclient_sid = uclient_sid;
            return v;
        }
        /// <summary>
        /// The order here must match unmarshal, because the stream carries no field names.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(new_name);
            os.marshal(uclient_sid);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(new_name);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Accepts sizes up to 256 only: 256 passes and 257 fails.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 256;
        }
    }
}
