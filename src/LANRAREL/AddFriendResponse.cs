/*
 * Carries a follow-up to an add-friend request with the two role ids and the client session id,
 * and supports copying, encoding in a fixed field order, decoding and a size check.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    public class AddFriendResponse : Protocol
	{
		public Int64 src_roleid;
		public Int64 dst_roleid;
		public UInt32 uclient_sid;
		
		public const int PROTOCOL_TYPE = 803;
		
		/// <summary>
		/// The base constructor gets the same number as PROTOCOL_TYPE, so both must stay in step.
		/// </summary>
		public AddFriendResponse() : base(803)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
		}
		
		public override object Clone()
		{
			AddFriendResponse _b = new AddFriendResponse();
			_b.src_roleid = src_roleid;
			_b.dst_roleid = dst_roleid;
			_b.uclient_sid = uclient_sid;
			return _b;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(src_roleid);
			os.marshal(dst_roleid);
			os.marshal(uclient_sid);
			return os;
		}
		
		/// <summary>
		/// The read order must match marshal field for field, or later values come from the wrong
		/// bytes.
		/// </summary>
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		
		//with policy explicit declare, the size is limited to <= 256 now.
		internal override bool SizePolicy(int size)
		{
			return ((size < 0) || (size <= 256));
		}
	}
}
