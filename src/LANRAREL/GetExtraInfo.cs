/*
 * Type 825 request naming a visiting role (src_roleid) and a visited role (dst_roleid) plus
 * uclient_sid; GetExtraInfo_Re (826) answers it. The two ids share a type, so only their position
 * in marshal and unmarshal tells them apart.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetExtraInfo : Protocol
	{
		public long src_roleid; //访问者的角色id
		public long dst_roleid; //被访问者的角色id
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 825;

		public GetExtraInfo() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0L;
			dst_roleid = 0L;
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetExtraInfo _o_ = new GetExtraInfo();
			_o_.src_roleid = src_roleid;
			_o_.dst_roleid = dst_roleid;
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.src_roleid);
			_os_.marshal(this.dst_roleid);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.src_roleid);
			_os_.unmarshal(ref this.dst_roleid);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 are accepted.
			return size <= 128;
		}
	}
}
