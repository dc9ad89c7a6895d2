using LANRAREL.Common;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetAllMailAttach_Re : Protocol
	{

		/// <summary>
		/// Reply listing the mail ids whose attachments were handled. Each id is a ushort, from 0
		/// to 65535.
		/// </summary>
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		//邮箱ID
		public UShortVector mail_ids;
		public const int PROTOCOL_TYPE = 425;
		public GetAllMailAttach_Re() : base(425)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// Created up front because unmarshal fills the vector in place.
			mail_ids = new UShortVector();
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAllMailAttach_Re copy = new GetAllMailAttach_Re();

			copy.retcode = retcode;
			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			// The copy gets its own vector from Clone.
			copy.mail_ids = (UShortVector)mail_ids.Clone();
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// retcode, roleid, uclient_sid, mail_ids. The list comes last, and unmarshal keeps
			// that order.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(mail_ids);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(mail_ids);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// 4096 bytes leaves room for the id list. Negative sizes pass.
			return size < 0 || size <= 4096;
		}
	}
}
