/*
 * Carries one add-friend request between two role ids, with a client session id and a name, and
 * gives the framework a copy, a fixed-order byte encoding and decoding, and a size limit for the
 * message.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // reqest to add friend
    public class AddFriend : Protocol
	{
		public Int64 src_roleid;
		public Int64 dst_roleid;
		public UInt32 uclient_sid;
		public LANRAREL.Common.Octets name;
		
		public const int PROTOCOL_TYPE = 801;
		
		/// <summary>
		/// The number passed to the base constructor is the same as PROTOCOL_TYPE, so the two must
		/// change together.
		/// </summary>
		public AddFriend() : base(801)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
			name = new LANRAREL.Common.Octets();
		}
		
		public override object Clone()
		{
			AddFriend _b = new AddFriend();
			_b.src_roleid = src_roleid;
			_b.dst_roleid = dst_roleid;
			_b.uclient_sid = uclient_sid;
			// Value fields are assigned, but name goes through its own Clone and is cast back to
			// Octets.
			_b.name = (LANRAREL.Common.Octets) name.Clone();
			return _b;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(src_roleid);
			os.marshal(dst_roleid);
			os.marshal(uclient_sid);
			os.marshal(name);
			return os;
		}
		
		/// <summary>
		/// Fields are read in exactly the order marshal writes them, so reordering one method
		/// without the other misaligns every later field.
		/// </summary>
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(name);
			return os;
		}
		
		//with policy explicit declare, the size is limited to <= 256 now.
		internal override bool SizePolicy(int size)
		{
			return ((size < 0) || (size <= 256));
		}
	}
}
