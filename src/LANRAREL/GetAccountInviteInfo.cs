using LANRAREL.Common;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetAccountInviteInfo : Protocol
	{

		/// <summary>
		/// Asks for the invite info of one account, identified by the accountid bytes.
		/// </summary>
		public long roleid;
		//账户id
		public Octets accountid;
		public const int PROTOCOL_TYPE = 1706;
		public GetAccountInviteInfo() : base(1706)
		{
			roleid = 0;
			// Pre-allocated because unmarshal fills accountid in place.
			accountid = new Octets();
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAccountInviteInfo copy = new GetAccountInviteInfo();

			copy.roleid = roleid;
			// Cloned so the copy does not share the account id buffer.
			copy.accountid = (Octets)accountid.Clone();
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid goes before accountid. Unmarshal reads them in that order.
			os.marshal(roleid);
			os.marshal(accountid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(accountid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// A size passes if it is negative or at most 512.
			return size < 0 || size <= 512;
		}
	}
}
