/*
 * Request of type 226 naming an account by raw Octets plus a role id and uclient_sid. marshal
 * writes accountid, roleid and uclient_sid in that order, and unmarshal reads them back the same
 * way.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetChargeAwardInfo : Protocol
	{
		public LANRAREL.Common.Octets accountid; //账号id
		public long roleid; //角色id
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 226;

		public GetChargeAwardInfo() : base(PROTOCOL_TYPE)
		{
			accountid = new LANRAREL.Common.Octets();
			roleid = 0L;
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetChargeAwardInfo _o_ = new GetChargeAwardInfo();
			// accountid is an object, so it is assigned through Clone, while the two value fields
			// below are copied by plain assignment.
			_o_.accountid = (LANRAREL.Common.Octets)accountid.Clone();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.accountid);
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			// There is no ref here: accountid is filled in place, so it must already exist, which
			// the constructor ensures.
			_os_.unmarshal(this.accountid);
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 256 pass.
			return size <= 256;
		}
	}
}
