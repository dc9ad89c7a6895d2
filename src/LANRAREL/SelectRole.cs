/*
 * Packs a long role id, an int line id and a byte flag as protocol 8, capped at size 128.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SelectRole : Protocol
{
	public const int PROTOCOL_TYPE = 8;
	public long roleid;
	public int line_id;//线路ID
	public byte flag;
        /// <summary>
        /// Zeroes all three fields after the base receives type 8.
        /// </summary>
        public SelectRole() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
		line_id = 0;
        flag = 0;
	}
	public override object Clone()
	{
		SelectRole ret = new SelectRole();
		ret.roleid = roleid;
		ret.line_id = line_id;
        ret.flag = flag;     
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(line_id);
        // flag is a byte, so the byte overload of marshal is chosen. Changing the field's type
        // changes the encoded layout.
        os.marshal(flag);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		os.unmarshal(ref line_id);
        os.unmarshal(ref flag);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Sizes up to 128 pass. A larger value returns false.
		return size <= 128;
	}
}
}
