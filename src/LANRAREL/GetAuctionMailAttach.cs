//由协议生成器自动生成，请不要修改此文件

namespace LANRAREL
{
	/// <summary>
	/// Asks for the attachment of one auction mail, chosen by mail_id.
	/// </summary>
	public class GetAuctionMailAttach : Protocol
	{
		public const int PROTOCOL_TYPE = 1034;

		//角色id
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// A ushort, so mail ids range from 0 to 65535.
		/// </summary>
		public ushort mail_id;
		public GetAuctionMailAttach() : base(1034)
		{
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAuctionMailAttach copy = new GetAuctionMailAttach();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			copy.mail_id = mail_id;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Order roleid, uclient_sid, mail_id. Unmarshal reads the same order.
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(mail_id);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref mail_id);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// Negative sizes pass, otherwise up to 128 bytes.
			return size < 0 || size <= 128;
		}
	}
}
