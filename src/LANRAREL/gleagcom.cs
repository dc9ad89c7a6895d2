using System;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
	/// <summary>
	/// Reply for a rank change: retcode, roleid, uclient_sid, target_player_id and the new caste
	/// value. The field order in marshal and unmarshal is the wire layout and must match the peer.
	/// </summary>
	public class LeagueCommission_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public Int64 target_player_id;
		public byte caste;
		public const int PROTOCOL_TYPE = 923;

		// 构造函数
		public LeagueCommission_Re() : base( 923 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			target_player_id = 0;
			caste = 0;
		} // end of constructor LeagueCommission_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueCommission_Re val = new LeagueCommission_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.target_player_id = target_player_id;
			val.caste = caste;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			// retcode goes first in every _Re message that carries one, ahead of roleid; moving it
			// would shift every later field on decode.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(target_player_id);
			// caste is a single byte, so rank values are limited to 0 to 255 on the wire.
			os.marshal(caste);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref target_player_id);
			os.unmarshal(ref caste);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			// The check passes when size is negative or at most 128, so a size of exactly 128
			// passes and 129 fails. A negative size always passes, so this rule only bounds
			// non-negative lengths.
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueCommission_Re

	/// <summary>
	/// Request to hand league leadership to target_player_id. Its reply is LeagueDemise_Re, type
	/// 921, one above this message's 920.
	/// </summary>
	public class LeagueDemise : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public Int64 target_player_id;
		public const int PROTOCOL_TYPE = 920;

		// 构造函数
		public LeagueDemise() : base( 920 ) 
		{
			roleid = 0;
			uclient_sid = 0;
			target_player_id = 0;
		} // end of constructor LeagueDemise

		//克隆函数
		public override object Clone() 
		{
			LeagueDemise val = new LeagueDemise();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.target_player_id = target_player_id;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(target_player_id);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref target_player_id);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueDemise

	public class LeagueDemise_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public Int64 target_player_id;
		public const int PROTOCOL_TYPE = 921;

		// 构造函数
		public LeagueDemise_Re() : base( 921 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			target_player_id = 0;
		} // end of constructor LeagueDemise_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueDemise_Re val = new LeagueDemise_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.target_player_id = target_player_id;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(target_player_id);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref target_player_id);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueDemise_Re

	/// <summary>
	/// Request to remove target_player_id from the league. The reply is LeagueExpel_Re, type 929.
	/// </summary>
	public class LeagueExpel : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public Int64 target_player_id;
		public const int PROTOCOL_TYPE = 928;

		// 构造函数
		public LeagueExpel() : base( 928 ) 
		{
			roleid = 0;
			uclient_sid = 0;
			target_player_id = 0;
		} // end of constructor LeagueExpel

		//克隆函数
		public override object Clone() 
		{
			LeagueExpel val = new LeagueExpel();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.target_player_id = target_player_id;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(target_player_id);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref target_player_id);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueExpel

	public class LeagueExpel_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public Int64 target_player_id;
		public const int PROTOCOL_TYPE = 929;

		// 构造函数
		public LeagueExpel_Re() : base( 929 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			target_player_id = 0;
		} // end of constructor LeagueExpel_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueExpel_Re val = new LeagueExpel_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.target_player_id = target_player_id;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(target_player_id);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref target_player_id);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueExpel_Re

	/// <summary>
	/// Request for the whole league record, which has no target field; the reply LeagueGet_Re
	/// carries it in league_info.
	/// </summary>
	public class LeagueGet : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 948;

		// 构造函数
		public LeagueGet() : base( 948 ) 
		{
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueGet

		//克隆函数
		public override object Clone() 
		{
			LeagueGet val = new LeagueGet();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueGet

	public class LeagueGet_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public LeagueInfo league_info;
		public const int PROTOCOL_TYPE = 949;

		// 构造函数
		public LeagueGet_Re() : base( 949 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// league_info is created here because unmarshal fills the existing object in place
			// rather than assigning a new one; a null here would fail on decode.
			league_info = new LeagueInfo();
		} // end of constructor LeagueGet_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueGet_Re val = new LeagueGet_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			// Clone deep-copies league_info so the copy and the original do not share one nested
			// record.
			val.league_info = (LeagueInfo)league_info.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(league_info);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(league_info);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size)
		{
			// This limit is 1024*1024+256*1024 = 1,310,720 bytes, far above the 128 used by the
			// other league messages, because the full league snapshot in league_info can be large.
			// Lowering it would make SizePolicy reject a legitimate LeagueGet_Re.
			return size < 0 || !( size > 1024*1024+256*1024 ); // 这是个苦逼的大协议，必须特殊对待
		}

	} // end of class LeagueGet_Re

	/// <summary>
	/// Impeachment request. This message has no uclient_sid, unlike most league requests, and
	/// option is a signed int with no range check here.
	/// </summary>
	public class LeagueImpeachApply : Protocol
	{
		public Int64 roleid;
		public int  option;

		/// <summary>
		/// Type 1151 sits outside the 9xx block used by the other league messages; the number must
		/// match the peer's table, not the numbering pattern.
		/// </summary>
		public const int PROTOCOL_TYPE = 1151;

		public LeagueImpeachApply() : base( 1151 )
		{
			roleid = 0;
			option = 0;
		}

		public override object Clone()
		{
			LeagueImpeachApply val = new LeagueImpeachApply();
			val.roleid  = roleid;
			val.option = option;
			return val;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( roleid );
			os.marshal( option );
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal( ref roleid );
			os.unmarshal( ref option );
			return os;
		}

		internal override bool SizePolicy( int size )
		{
			// The limit of 64 bytes covers the two fixed fields with room to spare: an Int64 plus
			// an int is 12 bytes before any framing.
			return size < 0 || !( size > 64 );
		} // end of Size
	}

	/// <summary>
	/// Impeachment reply. In this message retcode and uclient_sid come last, not first as in the
	/// other _Re messages, so the usual order cannot be assumed when editing.
	/// </summary>
	public class LeagueImpeachApply_Re : Protocol
	{
		public Int64  roleid;
		public int can_impeach;
		public int impeached;
		/// <summary>
		/// start_time is a signed 32-bit int; any time unit or epoch it uses is set by the sender,
		/// not by this class.
		/// </summary>
		public int start_time;
		public uint  retcode;
		public uint  uclient_sid;
		public const int PROTOCOL_TYPE = 1152;

		public LeagueImpeachApply_Re() : base( 1152 )
		{
			roleid = 0;
			can_impeach = 0;
			impeached = 0;
			start_time = 0;
			retcode = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			LeagueImpeachApply_Re val = new LeagueImpeachApply_Re();
			val.roleid = roleid;
			val.can_impeach = can_impeach;
			val.impeached = impeached;
			val.start_time = start_time;
			val.retcode = retcode;
			val.uclient_sid = uclient_sid;
			return val;
		}
		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( roleid );
			os.marshal( can_impeach );
			os.marshal( impeached );
			os.marshal( start_time );
			os.marshal( retcode );
			os.marshal( uclient_sid );
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal( ref roleid );
			os.unmarshal( ref can_impeach );
			os.unmarshal( ref impeached );
			os.unmarshal( ref start_time );
			os.unmarshal( ref retcode );
			os.unmarshal( ref uclient_sid );
			return os;
		}

		internal override bool SizePolicy( int size )
		{
			return size < 0 || !( size > 64 );
		} // end of Size
	}

	public class LeagueInvite : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public Int64 target_player_id;
		public const int PROTOCOL_TYPE = 910;

		// 构造函数
		public LeagueInvite() : base( 910 ) 
		{
			roleid = 0;
			uclient_sid = 0;
			target_player_id = 0;
		} // end of constructor LeagueInvite

		//克隆函数
		public override object Clone() 
		{
			LeagueInvite val = new LeagueInvite();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.target_player_id = target_player_id;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(target_player_id);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref target_player_id);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueInvite

	public class LeagueInvite_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public Int64 target_player_id;
		public const int PROTOCOL_TYPE = 911;

		// 构造函数
		public LeagueInvite_Re() : base( 911 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			target_player_id = 0;
		} // end of constructor LeagueInvite_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueInvite_Re val = new LeagueInvite_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.target_player_id = target_player_id;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(target_player_id);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref target_player_id);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueInvite_Re

	/// <summary>
	/// Renames one rank: caste picks the rank and caste_name carries the raw name bytes. The
	/// 256-byte limit below bounds the whole encoded message, name included.
	/// </summary>
	public class LeagueModifyCasteName : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public byte caste;
		public Octets caste_name;
		public const int PROTOCOL_TYPE = 926;

		// 构造函数
		public LeagueModifyCasteName() : base( 926 ) 
		{
			roleid = 0;
			uclient_sid = 0;
			caste = 0;
			// caste_name is created ahead of decode because unmarshal writes into the existing
			// Octets.
			caste_name = new Octets();
		} // end of constructor LeagueModifyCasteName

		//克隆函数
		public override object Clone() 
		{
			LeagueModifyCasteName val = new LeagueModifyCasteName();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.caste = caste;
			// Octets.Clone gives the copy its own name bytes, so editing one message's name leaves
			// the other unchanged.
			val.caste_name = (Octets)caste_name.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(caste);
			os.marshal(caste_name);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref caste);
			os.unmarshal(caste_name);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 256 );
		} // end of Size

	} // end of class LeagueModifyCasteName

	public class LeagueModifyCasteName_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 927;

		// 构造函数
		public LeagueModifyCasteName_Re() : base( 927 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueModifyCasteName_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueModifyCasteName_Re val = new LeagueModifyCasteName_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueModifyCasteName_Re

	/// <summary>
	/// Sends a list of LeagueRightsInfo entries. The vector is set up at declaration, not in the
	/// constructor, so decode always has a target even if the constructor changes.
	/// </summary>
	public class LeagueModifyRights : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public RpcDataVector<LeagueRightsInfo> rights = new RpcDataVector<LeagueRightsInfo>();
		public const int PROTOCOL_TYPE = 924;

		// 构造函数
		public LeagueModifyRights() : base( 924 ) 
		{
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueModifyRights

		//克隆函数
		public override object Clone() 
		{
			LeagueModifyRights val = new LeagueModifyRights();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			// The cast back to RpcDataVector<LeagueRightsInfo> assumes the vector's Clone returns
			// that same type.
			val.rights = (RpcDataVector<LeagueRightsInfo>)rights.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(rights);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(rights);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			// The list is variable in length but capped at 128 bytes in total, so a long rights
			// list will fail SizePolicy and not be sent or accepted.
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueModifyRights

	public class LeagueModifyRights_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public RpcDataVector<LeagueRightsInfo> rights = new RpcDataVector<LeagueRightsInfo>();
		public const int PROTOCOL_TYPE = 925;

		// 构造函数
		public LeagueModifyRights_Re() : base( 925 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueModifyRights_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueModifyRights_Re val = new LeagueModifyRights_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.rights = (RpcDataVector<LeagueRightsInfo>)rights.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(rights);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(rights);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueModifyRights_Re

	public class LeagueRefuseAllApply : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 976;

		// 构造函数
		public LeagueRefuseAllApply() : base( 976 ) 
		{
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueRefuseAllApply

		//克隆函数
		public override object Clone() 
		{
			LeagueRefuseAllApply val = new LeagueRefuseAllApply();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 64 );
		} // end of Size

	} // end of class LeagueRefuseAllApply

	/// <summary>
	/// retcode here is a signed int, while most other replies use uint; both take four bytes, but
	/// values above int.MaxValue read as negative on this side.
	/// </summary>
	public class LeagueRefuseAllApply_Re : Protocol
	{
		public int retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 977;

		// 构造函数
		public LeagueRefuseAllApply_Re() : base( 977 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueRefuseAllApply_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueRefuseAllApply_Re val = new LeagueRefuseAllApply_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 64 );
		} // end of Size

	} // end of class LeagueRefuseAllApply_Re

	/// <summary>
	/// Rename request carrying only the new name bytes. There is no roleid or uclient_sid, unlike
	/// the other league requests.
	/// </summary>
	public class LeagueRename : Protocol
	{
		public Octets league_name;
		public const int PROTOCOL_TYPE = 970;

		// 构造函数
		public LeagueRename() : base( 970 ) 
		{
			league_name = new Octets();
		} // end of constructor LeagueRename

		//克隆函数
		public override object Clone() 
		{
			LeagueRename val = new LeagueRename();
			val.league_name = (Octets)league_name.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(league_name);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(league_name);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 256 );
		} // end of Size

	} // end of class LeagueRename

	/// <summary>
	/// retcode is signed here as well, like LeagueRefuseAllApply_Re.
	/// </summary>
	public class LeagueRename_Re : Protocol
	{
		public int retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 971;

		// 构造函数
		public LeagueRename_Re() : base( 971 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueRename_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueRename_Re val = new LeagueRename_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 256 );
		} // end of Size

	} // end of class LeagueRename_Re

	/// <summary>
	/// Reputation push for one league. category is a signed byte, and reputation is an opaque byte
	/// block whose layout this class does not define.
	/// </summary>
	public class LeagueReputationNotify : Protocol
	{
		public Int64 leagueid;
		public SByte category;
		public Octets reputation;
		public const int PROTOCOL_TYPE = 966;

		// 构造函数
		public LeagueReputationNotify() : base( 966 ) 
		{
			leagueid = 0;
			category = 0;
			reputation = new Octets();
		} // end of constructor LeagueReputationNotify

		//克隆函数
		public override object Clone() 
		{
			LeagueReputationNotify val = new LeagueReputationNotify();
			val.leagueid = leagueid;
			val.category = category;
			val.reputation = (Octets)reputation.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(leagueid);
			os.marshal(category);
			os.marshal(reputation);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref leagueid);
			os.unmarshal(ref category);
			os.unmarshal(reputation);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			// A limit of 8192 bytes leaves room for the reputation block; it is the same limit
			// LineList uses.
			return size < 0 || !( size > 8192 );
		} // end of Size

	} // end of class LeagueReputationNotify

	public class LeagueResign : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 918;

		// 构造函数
		public LeagueResign() : base( 918 ) 
		{
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueResign

		//克隆函数
		public override object Clone() 
		{
			LeagueResign val = new LeagueResign();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueResign

	public class LeagueResign_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 919;

		// 构造函数
		public LeagueResign_Re() : base( 919 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueResign_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueResign_Re val = new LeagueResign_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) {
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueResign_Re

	/// <summary>
	/// Pushes one member change. member_change_info is created in the constructor so unmarshal has
	/// an object to fill in place.
	/// </summary>
	public class LeagueSyncMember : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public LeagueMemberChangeInfo member_change_info;
		public const int PROTOCOL_TYPE = 956;

		// 构造函数
		public LeagueSyncMember() : base( 956 ) 
		{
			roleid = 0;
			uclient_sid = 0;
			member_change_info = new LeagueMemberChangeInfo();
		} // end of constructor LeagueSyncMember

		//克隆函数
		public override object Clone() 
		{
			LeagueSyncMember val = new LeagueSyncMember();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			val.member_change_info = (LeagueMemberChangeInfo)member_change_info.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(member_change_info);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(member_change_info);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 256 );
		} // end of Size

	} // end of class LeagueSyncMember

	/// <summary>
	/// Task counter push for one league. taskcounter stays raw bytes here; the 4096-byte limit
	/// bounds the block together with leagueid.
	/// </summary>
	public class LeagueTaskCounterNotify : Protocol
	{
		public Int64 leagueid;
		public Octets taskcounter;
		public const int PROTOCOL_TYPE = 969;

		// 构造函数
		public LeagueTaskCounterNotify() : base( 969 ) 
		{
			leagueid = 0;
			taskcounter = new Octets();
		} // end of constructor LeagueTaskCounterNotify

		//克隆函数
		public override object Clone() 
		{
			LeagueTaskCounterNotify val = new LeagueTaskCounterNotify();
			val.leagueid = leagueid;
			val.taskcounter = (Octets)taskcounter.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(leagueid);
			os.marshal(taskcounter);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref leagueid);
			os.unmarshal(taskcounter);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 4096 );
		} // end of Size

	} // end of class LeagueTaskCounterNotify

	public class LeagueUpgrade : Protocol
	{
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 935;

		// 构造函数
		public LeagueUpgrade() : base( 935 ) 
		{
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueUpgrade

		//克隆函数
		public override object Clone() 
		{
			LeagueUpgrade val = new LeagueUpgrade();
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueUpgrade

	public class LeagueUpgrade_Re : Protocol
	{
		public uint retcode;
		public Int64 roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 936;

		// 构造函数
		public LeagueUpgrade_Re() : base( 936 ) 
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		} // end of constructor LeagueUpgrade_Re

		//克隆函数
		public override object Clone() 
		{
			LeagueUpgrade_Re val = new LeagueUpgrade_Re();
			val.retcode = retcode;
			val.roleid = roleid;
			val.uclient_sid = uclient_sid;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 128 );
		} // end of Size

	} // end of class LeagueUpgrade_Re

	/// <summary>
	/// LineData wraps its payload in an OctetsStreamLE rather than a plain Octets, so the command
	/// bytes keep the little-endian reader type after decoding; Clone casts back to OctetsStreamLE
	/// and would fail if that type changed.
	/// </summary>
	public class LineData : Protocol
	{
		public OctetsStreamLE command_data;
		public const int PROTOCOL_TYPE = 100;

		// 构造函数
		public LineData() : base( 100 )
		{
			command_data = new OctetsStreamLE();
		} // end of constructor LineData

		//克隆函数
		public override object Clone() 
		{
			LineData val = new LineData();
			val.command_data = (OctetsStreamLE)command_data.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(command_data);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(command_data);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			// 65535 is the largest value an unsigned 16-bit length can hold, and it is the highest
			// cap in this file after LeagueGet_Re.
			return size < 0 || !( size > 65535 );
		} // end of Size
	} // end of class LineData

	/// <summary>
	/// List of server lines. PROTOCOL_TYPE 12 and LineList_Re's 13 sit far below the league range,
	/// so they must not be renumbered along with the league messages.
	/// </summary>
	public class LineList : Protocol
	{
		public RpcDataVector<LineInfo> linelist;	/// 数据列表
		public const int PROTOCOL_TYPE = 12;

		// 构造函数
		public LineList() : base( 12 )
		{
			linelist = new RpcDataVector<LineInfo>();
		} // end of constructor LineList

		//克隆函数
		public override object Clone() 
		{
			LineList val = new LineList();
			val.linelist = (RpcDataVector<LineInfo>)linelist.Clone();
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(linelist);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(linelist);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			// The cap of 8192 bytes bounds the whole encoded line list, so the number of LineInfo
			// entries that fit depends on each entry's encoded size.
			return size < 0 || !( size > 8192 );
		} // end of Size
	} // end of class LineList

	/// <summary>
	/// The reply holds only a one-byte reserved field, so it stays well within its 16-byte limit.
	/// </summary>
	public class LineList_Re : Protocol
	{
		public SByte reserved;	/// 保留字段
		public const int PROTOCOL_TYPE = 13;

		// 构造函数
		public LineList_Re() : base( 13 )
		{
			reserved = 0;
		} // end of constructor LineList_Re

		//克隆函数
		public override object Clone() 
		{
			LineList_Re val = new LineList_Re();
			val.reserved = reserved;
			return val;
		} // end of Clone

		//编码函数
		public override OctetsStream marshal(OctetsStream os) 
		{
			os.marshal(reserved);
			return os;
		} // end of marshal

		//解码函数
		public override OctetsStream unmarshal(OctetsStream os) 
		{
			os.unmarshal(ref reserved);
			return os;
		} // end of unmarshal

		//获取变长数据的实际长度，预分配内存，避免动态分配。会被relocate?同时检验数据合法性
		internal override bool SizePolicy(int size) 
		{
			return size < 0 || !( size > 16 );
		} // end of Size
	} // end of class LineList_Re

}
