/*
 * Packs protocol 9: an int result, an int world_tid, three floats x, y and z, and an int line_id.
 * All six are plain values, so Clone copies them directly and the encoding follows declaration
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SelectRole_Re : Protocol
{
	public const int PROTOCOL_TYPE = 9;
	public int result;//resulttype
	public int world_tid;
	public float x;
	public float y;
	public float z;
	public int line_id;

	public SelectRole_Re() : base(PROTOCOL_TYPE)
	{
		result = 0;
		world_tid = 0;
        x = 0;
        y = 0;
        z = 0;
		line_id = 0;
	}
	public override object Clone()
	{
		SelectRole_Re ret = new SelectRole_Re();
		ret.result = result;
		ret.world_tid = world_tid;
        ret.x = x;
        ret.y = y;
        ret.z = z;
		ret.line_id = line_id;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(result);
		os.marshal(world_tid);
        // x, y and z go through the float overloads in this order, and unmarshal reads them back
        // in the same order.
        os.marshal(x);
        os.marshal(y);
        os.marshal(z);
		os.marshal(line_id);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref result);
		os.unmarshal(ref world_tid);
        os.unmarshal(ref x);
        os.unmarshal(ref y);
        os.unmarshal(ref z);
		// line_id is read last, after the three floats, matching its position in marshal.
		os.unmarshal(ref line_id);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Allows sizes up to 8192.
		return size <= 8192;
	}
}
}
