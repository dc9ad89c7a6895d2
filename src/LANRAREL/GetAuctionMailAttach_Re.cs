//由协议生成器自动生成，请不要修改此文件

namespace LANRAREL
{
	public class GetAuctionMailAttach_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 1035;

		/// <summary>
		/// Reply to GetAuctionMailAttach. It returns the mail_id and a have_cash byte.
		/// </summary>
		public uint retcode;
		//角色id
		public long roleid;
		public uint uclient_sid;
		public ushort mail_id;
		//是否有现金
		public byte have_cash;
		public GetAuctionMailAttach_Re() : base(1035)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
			have_cash = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAuctionMailAttach_Re copy = new GetAuctionMailAttach_Re();

			copy.retcode = retcode;
			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			copy.mail_id = mail_id;
			copy.have_cash = have_cash;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// retcode, roleid, uclient_sid, mail_id, have_cash. Unmarshal keeps this order.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(mail_id);
			os.marshal(have_cash);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref mail_id);
			os.unmarshal(ref have_cash);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// A size passes if it is negative or at most 128.
			return size < 0 || size <= 128;
		}
	}
}
