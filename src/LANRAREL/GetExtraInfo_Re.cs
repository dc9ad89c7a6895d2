/*
 * Reply of type 826 made of retcode, uclient_sid and one ExtraInfo record. The record is built in
 * the constructor and filled in place by unmarshal. It goes last on the wire, after the two
 * fixed-size fields.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetExtraInfo_Re : Protocol
	{
		public int retcode;
		public uint uclient_sid;
		public LANRAREL.Rpcdata.ExtraInfo extrainfo;

		public const int PROTOCOL_TYPE = 826;

		public GetExtraInfo_Re() : base(PROTOCOL_TYPE)
		{
			retcode = (int)0L;
			uclient_sid = (uint)0L;
			extrainfo = new LANRAREL.Rpcdata.ExtraInfo();
		}

		public override object Clone()
		{
			GetExtraInfo_Re _o_ = new GetExtraInfo_Re();
			_o_.retcode = retcode;
			_o_.uclient_sid = uclient_sid;
			_o_.extrainfo = (LANRAREL.Rpcdata.ExtraInfo)extrainfo.Clone();
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.retcode);
			_os_.marshal(this.uclient_sid);
			// The cast selects the Common.Marshal overload, so ExtraInfo writes its own fields.
			_os_.marshal((Common.Marshal)this.extrainfo);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.retcode);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal((Common.Marshal)this.extrainfo);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 256 pass.
			return size <= 256;
		}
	}
}
