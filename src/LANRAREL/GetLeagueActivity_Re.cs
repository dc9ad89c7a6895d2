/*
 * Reply of type 981 describing a league activity. It carries status and identity fields (retcode,
 * roleid, uclient_sid, activity_type), a place given by line_id, map_id and the pos_x, pos_y,
 * pos_z coordinates, and a one-byte open_state. All ten members are plain values, so Clone copies
 * each by assignment. marshal and unmarshal process them in one fixed order ending with
 * open_state.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueActivity_Re : Protocol
	{
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		public byte activity_type;
		public uint line_id;
		public uint map_id;
		/// <summary>
		/// The three floats form one position. They are written x, y, z, and reading them in any
		/// other order would mix up the axes.
		/// </summary>
		public float pos_x;
		public float pos_y;
		public float pos_z;
		public byte open_state;

		public const int PROTOCOL_TYPE = 981;

		public GetLeagueActivity_Re() : base(PROTOCOL_TYPE)
		{
			retcode = (int)0L;
			roleid = 0L;
			uclient_sid = (uint)0L;
			activity_type = (byte)0L;
			line_id = (uint)0L;
			map_id = (uint)0L;
			// (float)0L converts the long zero to 0.0f.
			pos_x = (float)0L;
			pos_y = (float)0L;
			pos_z = (float)0L;
			open_state = (byte)0L;
		}

		public override object Clone()
		{
			GetLeagueActivity_Re _o_ = new GetLeagueActivity_Re();
			_o_.retcode = retcode;
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.activity_type = activity_type;
			_o_.line_id = line_id;
			_o_.map_id = map_id;
			_o_.pos_x = pos_x;
			_o_.pos_y = pos_y;
			_o_.pos_z = pos_z;
			_o_.open_state = open_state;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.retcode);
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.activity_type);
			_os_.marshal(this.line_id);
			_os_.marshal(this.map_id);
			_os_.marshal(this.pos_x);
			_os_.marshal(this.pos_y);
			_os_.marshal(this.pos_z);
			_os_.marshal(this.open_state);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.retcode);
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.activity_type);
			_os_.unmarshal(ref this.line_id);
			_os_.unmarshal(ref this.map_id);
			_os_.unmarshal(ref this.pos_x);
			_os_.unmarshal(ref this.pos_y);
			_os_.unmarshal(ref this.pos_z);
			_os_.unmarshal(ref this.open_state);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 64, the same bound the request has, even though this reply carries far
			// more fields.
			return size <= 64;
		}
	}
}
