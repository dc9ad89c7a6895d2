/*
 * Reply of type 808 with the same shape as GetEnemyList_Re: retcode, a vector named value, and
 * uclient_sid, but here the entries are FriendInfo. Fields are written and read in that order, and
 * unmarshal fills the empty vector the constructor made.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetFriends_Re : Protocol
	{
		public int retcode;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FriendInfo> value; //好友列表
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 808;

		public GetFriends_Re() : base(PROTOCOL_TYPE)
		{
			retcode = (int)0L;
			value = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FriendInfo>();
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetFriends_Re _o_ = new GetFriends_Re();
			_o_.retcode = retcode;
			_o_.value = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FriendInfo>)value.Clone();
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.retcode);
			// Sits between retcode and uclient_sid, so reading uclient_sid depends on the list
			// having been read in full.
			_os_.marshal((Common.Marshal)this.value);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.retcode);
			_os_.unmarshal((Common.Marshal)this.value);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 16384 pass.
			return size <= 16384;
		}
	}
}
