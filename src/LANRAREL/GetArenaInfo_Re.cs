//由协议生成器自动生成，请不要修改此文件

namespace LANRAREL
{
	/// <summary>
	/// Reply with one role's arena rank, status, daily and weekly win and total counts, best
	/// counts, reset count and client session id.
	/// </summary>
	public class GetArenaInfo_Re : Protocol
	{
		/// <summary>
		/// Must match the value passed to the base constructor in GetArenaInfo_Re(); keep both
		/// equal if the type number changes.
		/// </summary>
		public const int PROTOCOL_TYPE = 665;

		public long roleid;
		public int arena_rank;
		public int arena_status;
		public int arena_day_win;
		public int arena_day_total;
		public int arena_week_win;
		public int arena_week_total;
		public int arena_best_day_win;
		public int arena_best_day_total;
		public int arena_best_week_win;
		public int arena_best_week_total;
		public int arena_reset_times;
		public uint uclient_sid;
		public GetArenaInfo_Re() : base(665)
		{
			roleid = 0;
			arena_rank = 0;
			arena_status = 0;
			arena_day_win = 0;
			arena_day_total = 0;
			arena_week_win = 0;
			arena_week_total = 0;
			arena_best_day_win = 0;
			arena_best_day_total = 0;
			arena_best_week_win = 0;
			arena_best_week_total = 0;
			arena_reset_times = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			// Every field is a value type, so plain assignment gives a copy that shares nothing
			// with the original.
			GetArenaInfo_Re copy = new GetArenaInfo_Re();

			copy.roleid = roleid;
			copy.arena_rank = arena_rank;
			copy.arena_status = arena_status;
			copy.arena_day_win = arena_day_win;
			copy.arena_day_total = arena_day_total;
			copy.arena_week_win = arena_week_win;
			copy.arena_week_total = arena_week_total;
			copy.arena_best_day_win = arena_best_day_win;
			copy.arena_best_day_total = arena_best_day_total;
			copy.arena_best_week_win = arena_best_week_win;
			copy.arena_best_week_total = arena_best_week_total;
			copy.arena_reset_times = arena_reset_times;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Fields are written in declaration order. unmarshal must read them in the same order,
			// so a new field needs the same position here, in unmarshal, in Clone and in the
			// constructor.
			os.marshal(roleid);
			os.marshal(arena_rank);
			os.marshal(arena_status);
			os.marshal(arena_day_win);
			os.marshal(arena_day_total);
			os.marshal(arena_week_win);
			os.marshal(arena_week_total);
			os.marshal(arena_best_day_win);
			os.marshal(arena_best_day_total);
			os.marshal(arena_best_week_win);
			os.marshal(arena_best_week_total);
			os.marshal(arena_reset_times);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Reads mirror the marshal order exactly; reading one field out of place would shift
			// every later value.
			os.unmarshal(ref roleid);
			os.unmarshal(ref arena_rank);
			os.unmarshal(ref arena_status);
			os.unmarshal(ref arena_day_win);
			os.unmarshal(ref arena_day_total);
			os.unmarshal(ref arena_week_win);
			os.unmarshal(ref arena_week_total);
			os.unmarshal(ref arena_best_day_win);
			os.unmarshal(ref arena_best_day_total);
			os.unmarshal(ref arena_best_week_win);
			os.unmarshal(ref arena_best_week_total);
			os.unmarshal(ref arena_reset_times);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// True for any negative size or any size up to 256. For example, -1 and 256 pass,
			// while 257 fails.
			return size < 0 || size <= 256;
		}
	}
}
