/*
 * Carries a role's answer to a league invitation: the league, the inviter, an agree byte and the
 * client session id. It supports copying, encoding and decoding in a fixed field order, and a size
 * check.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    public class AgreeJoinLeague : Protocol
	{
		public Int64 roleid;
		public UInt32 uclient_sid;
		public Int64 league_id;
		public Int64 inviter_id;
		/// <summary>
		/// A single byte on the wire; only its value distinguishes agreement, since the shown code
		/// doesn't restrict it.
		/// </summary>
		public byte agree;
		
		public const int PROTOCOL_TYPE = 943;
		
		public AgreeJoinLeague() : base(943)
		{
			roleid = 0;
			uclient_sid = 0;
			league_id = 0;
			inviter_id = 0;
			agree = 0;
		}
		
		public override object Clone()
		{
			AgreeJoinLeague _b = new AgreeJoinLeague();
			_b.roleid = roleid;
			_b.uclient_sid = uclient_sid;
			_b.league_id = league_id;
			_b.inviter_id = inviter_id;
			_b.agree = agree;
			return _b;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(league_id);
			os.marshal(inviter_id);
			os.marshal(agree);
			return os;
		}
		
		/// <summary>
		/// Each field is read in the order marshal writes it; inserting a field in one method only
		/// shifts every later value.
		/// </summary>
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref league_id);
			os.unmarshal(ref inviter_id);
			os.unmarshal(ref agree);
			return os;
		}
		
		//with policy explicit declare, the size is limited to <= 128 now.
		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 pass, so 100 is accepted and 129 is not.
			return ((size < 0) || (size <= 128));
		}
	}
}
