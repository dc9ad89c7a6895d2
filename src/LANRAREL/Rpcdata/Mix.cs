/*
 * Defines a set of flat data records, each derived from LANRAREL.Common.MarshalData, that move
 * between objects and an OctetsStream. Every record follows the same pattern. Its constructor sets
 * numeric fields to zero and allocates a fresh object for each reference-typed field. Clone builds
 * a new instance and copies each field, calling Clone on the reference-typed ones. marshal writes
 * the fields to the stream in a fixed order, and unmarshal reads them back in that same order into
 * the members the instance already holds. Some records nest others: Mail holds a MailHeader and a
 * RoleItem vector, RedPacketDetail holds sender and receiver records, NetRoleInfo holds a RoleItem
 * and a RoleForbid vector, and RoleBag holds six RoleItem vectors, so an outer marshal or
 * unmarshal drives the inner ones at its position in the sequence. Both methods return the same
 * stream they were given, which lets a caller continue with the next call on the result.
 */
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Three-field record whose wire order is id, name, load; marshal and unmarshal must keep that
	/// order in step.
	/// </summary>
	public class LineInfo: LANRAREL.Common.MarshalData
	{
		public int id;
		public LANRAREL.Common.Octets name;
		public int load;
		public LineInfo()
		{
			id = 0;
			// Allocated here rather than left null because unmarshal passes this object to the
			// stream without ref; the stream cannot assign a new object to the field, so it can
			// only fill the one already held.
			name = new LANRAREL.Common.Octets();
			load = 0;
		}
		public override object Clone()
		{
			// The copy receives the object returned by name.Clone() rather than this instance's
			// reference, while the two ints are copied by value.
			LineInfo temp = new LineInfo();
			temp.id = id;
			temp.name = (LANRAREL.Common.Octets)name.Clone();
			temp.load = load;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Each call picks a stream overload from the field's declared type (int, Octets, int
			// here), so changing a field's type changes which overload runs and must be matched in
			// unmarshal.
			os.marshal(id);
			os.marshal(name);
			os.marshal(load);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Primitive fields are read through ref so the stream can assign them, while name is
			// filled in place. The calls carry no offset, so each read starts where the previous
			// one stopped, which is why this order must mirror marshal exactly.
			os.unmarshal(ref id);
			os.unmarshal(name);
			os.unmarshal(ref load);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Record made of a MailHeader, an Octets body named context, a vector of RoleItem and four
	/// long amounts.
	/// </summary>
	public class Mail: LANRAREL.Common.MarshalData
	{
		public LANRAREL.Rpcdata.MailHeader header;
		public LANRAREL.Common.Octets context;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> attach_objs;
		public long attach_money;
		public long attach_bind_cash;
		public long attach_exp;
		public long attach_cash;
		public Mail()
		{
			// The header and vector are allocated up front because unmarshal fills them through a
			// Marshal-typed reference and never replaces them. A fresh Mail therefore marshals a
			// default header, an empty context, a newly constructed attach_objs vector and four
			// zero amounts.
			header = new LANRAREL.Rpcdata.MailHeader();
			context = new LANRAREL.Common.Octets();
			attach_objs = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
			attach_money = 0L;
			attach_bind_cash = 0L;
			attach_exp = 0L;
			attach_cash = 0L;
		}
		public override object Clone()
		{
			Mail copy = new Mail();
			// The header copy goes through MailHeader.Clone, which in turn clones title and
			// sender_name, so the copy does not hold this header object.
			copy.header = (LANRAREL.Rpcdata.MailHeader)header.Clone();
			copy.context = (LANRAREL.Common.Octets)context.Clone();
			copy.attach_objs = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)attach_objs.Clone();
			copy.attach_money = attach_money;
			copy.attach_bind_cash = attach_bind_cash;
			copy.attach_exp = attach_exp;
			copy.attach_cash = attach_cash;
			return copy;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// The casts to LANRAREL.Common.Marshal route nested records and vectors to the stream
			// overload for marshalable objects rather than to a value overload. The order here is
			// the wire order and must match unmarshal field for field.
			os.marshal((LANRAREL.Common.Marshal)header);
			os.marshal(context);
			os.marshal((LANRAREL.Common.Marshal)attach_objs);
			os.marshal(attach_money);
			os.marshal(attach_bind_cash);
			os.marshal(attach_exp);
			os.marshal(attach_cash);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// The header is read first because marshal wrote it first. MailHeader.unmarshal
			// consumes its eight fields before context is read, so any field added to MailHeader
			// shifts every later read here.
			os.unmarshal((LANRAREL.Common.Marshal)header);
			os.unmarshal(context);
			os.unmarshal((LANRAREL.Common.Marshal)attach_objs);
			// The four amounts are read in the order they were written: money, bind cash, exp,
			// cash. All four share the long overload, so swapping two of these lines would
			// exchange their values without any failure.
			os.unmarshal(ref attach_money);
			os.unmarshal(ref attach_bind_cash);
			os.unmarshal(ref attach_exp);
			os.unmarshal(ref attach_cash);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Header embedded in Mail. Its eight fields mix ushort, long, byte, int and Octets types, and
	/// each is sent through the overload for its declared type.
	/// </summary>
	public class MailHeader: LANRAREL.Common.MarshalData
	{
		public ushort id;
		public long sender;
		public byte sender_type;
		public long receiver;
		public LANRAREL.Common.Octets title;
		public int send_time;
		public byte attribute;
		public LANRAREL.Common.Octets sender_name;
		public MailHeader()
		{
			id = 0;
			sender = 0L;
			sender_type = 0;
			receiver = 0L;
			title = new LANRAREL.Common.Octets();
			send_time = 0;
			attribute = 0;
			sender_name = new LANRAREL.Common.Octets();
		}
		public override object Clone()
		{
			MailHeader temp = new MailHeader();
			temp.id = id;
			temp.sender = sender;
			temp.sender_type = sender_type;
			temp.receiver = receiver;
			temp.title = (LANRAREL.Common.Octets)title.Clone();
			temp.send_time = send_time;
			temp.attribute = attribute;
			temp.sender_name = (LANRAREL.Common.Octets)sender_name.Clone();
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// id goes through the ushort overload, and sender_type and attribute go through the
			// byte overload. The sequence id, sender, sender_type, receiver, title, send_time,
			// attribute, sender_name is the layout Mail relies on when it embeds this header.
			os.marshal(id);
			os.marshal(sender);
			os.marshal(sender_type);
			os.marshal(receiver);
			os.marshal(title);
			os.marshal(send_time);
			os.marshal(attribute);
			os.marshal(sender_name);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Mirrors marshal. title and sender_name are filled in place, so they must be non-null
			// when this runs, which the constructor arranges for new instances.
			os.unmarshal(ref id);
			os.unmarshal(ref sender);
			os.unmarshal(ref sender_type);
			os.unmarshal(ref receiver);
			os.unmarshal(title);
			os.unmarshal(ref send_time);
			os.unmarshal(ref attribute);
			os.unmarshal(sender_name);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Three fields sent as uint, long, Octets, in that order.
	/// </summary>
	public class MapOwnerLeague: LANRAREL.Common.MarshalData
	{
		public uint map_tid;
		public long league_id;
		public LANRAREL.Common.Octets league_name;
		public MapOwnerLeague()
		{
			map_tid = 0U;
			league_id = 0L;
			league_name = new LANRAREL.Common.Octets();
		}
		public override object Clone()
		{
			MapOwnerLeague temp = new MapOwnerLeague();
			temp.map_tid = map_tid;
			temp.league_id = league_id;
			temp.league_name = (LANRAREL.Common.Octets)league_name.Clone();
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(map_tid);
			os.marshal(league_id);
			os.marshal(league_name);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// map_tid is read through the uint overload. Declaring it as int instead would pick a
			// different overload, and the writing side would have to change to match.
			os.unmarshal(ref map_tid);
			os.unmarshal(ref league_id);
			os.unmarshal(league_name);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Record of two longs, four bytes and two Octets, with the two Octets last on the wire.
	/// </summary>
	public class MessageInfo: LANRAREL.Common.MarshalData
	{
		public long timestamp;
		public long roleid;
		public byte status;
		public byte orientation;
		public byte src_vip;
		public byte emotion;
		public LANRAREL.Common.Octets msg;
		public LANRAREL.Common.Octets data;
		public MessageInfo()
		{
			timestamp = 0L;
			roleid = 0L;
			status = 0;
			orientation = 0;
			src_vip = 0;
			emotion = 0;
			msg = new LANRAREL.Common.Octets();
			data = new LANRAREL.Common.Octets();
		}
		public override object Clone()
		{
			// The copy holds the objects returned by msg.Clone() and data.Clone(), not this
			// instance's references.
			MessageInfo temp = new MessageInfo();
			temp.timestamp = timestamp;
			temp.roleid = roleid;
			temp.status = status;
			temp.orientation = orientation;
			temp.src_vip = src_vip;
			temp.emotion = emotion;
			temp.msg = (LANRAREL.Common.Octets)msg.Clone();
			temp.data = (LANRAREL.Common.Octets)data.Clone();
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// status, orientation, src_vip and emotion share the byte overload. Reordering them in
			// only one of marshal and unmarshal would not fail; it would move values between those
			// fields.
			os.marshal(timestamp);
			os.marshal(roleid);
			os.marshal(status);
			os.marshal(orientation);
			os.marshal(src_vip);
			os.marshal(emotion);
			os.marshal(msg);
			os.marshal(data);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref timestamp);
			os.unmarshal(ref roleid);
			os.unmarshal(ref status);
			os.unmarshal(ref orientation);
			os.unmarshal(ref src_vip);
			os.unmarshal(ref emotion);
			os.unmarshal(msg);
			os.unmarshal(data);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Record of 37 fields, including a nested RoleItem (weapon), a RoleForbid vector (forbid) and
	/// three Octets. marshal and unmarshal each make 37 calls in the same order.
	/// </summary>
	public class NetRoleInfo: LANRAREL.Common.MarshalData
	{
		public long id;
		public LANRAREL.Common.Octets name;
		public int create_time;
		public ushort rename_time;
		public byte gender;
		public byte prof;
		public byte branch;
		public byte level;
		public ushort skin_id;
		public byte effect_level;
		public LANRAREL.Rpcdata.RoleItem weapon;
		/// <summary>
		/// status, spread_status and is_return_role are sbyte, not byte, so they go through the
		/// sbyte overload. Changing one of their types would switch overloads on both sides at
		/// once, since both methods read the same field.
		/// </summary>
		public sbyte status;
		public int delete_time;
		public int last_login_time;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleForbid> forbid;
		public long spouse_id;
		public long league_id;
		public int league_join_time;
		public byte league_caste;
		public uint league_contribution;
		public uint league_contribution_total;
		public LANRAREL.Common.Octets game_config;
		public int world_tid;
		/// <summary>
		/// The three coordinates are float and travel through the float overload. A new instance
		/// starts at 0, 0, 0.
		/// </summary>
		public float posx;
		public float posy;
		public float posz;
		public long team_id;
		public int instance_line_id;
		public int src_cluster_id;
		public int data_timestamp;
		public sbyte spread_status;
		public uint fight_value;
		public byte auction_bar_unlocked;
		public long marry_id;
		public sbyte is_return_role;
		public int last_return_time;
		public int last_update_time;
		public NetRoleInfo()
		{
			id = 0L;
			name = new LANRAREL.Common.Octets();
			create_time = 0;
			rename_time = 0;
			gender = 0;
			prof = 0;
			branch = 0;
			level = 0;
			skin_id = 0;
			effect_level = 0;
			// weapon and forbid are allocated here because unmarshal fills them through a
			// Marshal-typed reference and cannot put a new object in the field.
			weapon = new LANRAREL.Rpcdata.RoleItem();
			status = 0;
			delete_time = 0;
			last_login_time = 0;
			forbid = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleForbid>();
			spouse_id = 0L;
			league_id = 0L;
			league_join_time = 0;
			league_caste = 0;
			league_contribution = 0U;
			league_contribution_total = 0U;
			game_config = new LANRAREL.Common.Octets();
			world_tid = 0;
			posx = 0;
			posy = 0;
			posz = 0;
			team_id = 0L;
			instance_line_id = 0;
			src_cluster_id = 0;
			data_timestamp = 0;
			spread_status = 0;
			fight_value = 0U;
			auction_bar_unlocked = 0;
			marry_id = 0L;
			is_return_role = 0;
			last_return_time = 0;
			last_update_time = 0;
		}
		public override object Clone()
		{
			// Clone copies the 33 value-typed fields by assignment and calls Clone on the four
			// reference-typed ones: name, weapon, forbid and game_config.
			NetRoleInfo copy = new NetRoleInfo();
			copy.id = id;
			copy.name = (LANRAREL.Common.Octets)name.Clone();
			copy.create_time = create_time;
			copy.rename_time = rename_time;
			copy.gender = gender;
			copy.prof = prof;
			copy.branch = branch;
			copy.level = level;
			copy.skin_id = skin_id;
			copy.effect_level = effect_level;
			copy.weapon = (LANRAREL.Rpcdata.RoleItem)weapon.Clone();
			copy.status = status;
			copy.delete_time = delete_time;
			copy.last_login_time = last_login_time;
			copy.forbid = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleForbid>)forbid.Clone();
			copy.spouse_id = spouse_id;
			copy.league_id = league_id;
			copy.league_join_time = league_join_time;
			copy.league_caste = league_caste;
			copy.league_contribution = league_contribution;
			copy.league_contribution_total = league_contribution_total;
			copy.game_config = (LANRAREL.Common.Octets)game_config.Clone();
			copy.world_tid = world_tid;
			copy.posx = posx;
			copy.posy = posy;
			copy.posz = posz;
			copy.team_id = team_id;
			copy.instance_line_id = instance_line_id;
			copy.src_cluster_id = src_cluster_id;
			copy.data_timestamp = data_timestamp;
			copy.spread_status = spread_status;
			copy.fight_value = fight_value;
			copy.auction_bar_unlocked = auction_bar_unlocked;
			copy.marry_id = marry_id;
			copy.is_return_role = is_return_role;
			copy.last_return_time = last_return_time;
			copy.last_update_time = last_update_time;
			return copy;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(id);
			os.marshal(name);
			os.marshal(create_time);
			os.marshal(rename_time);
			os.marshal(gender);
			os.marshal(prof);
			os.marshal(branch);
			os.marshal(level);
			os.marshal(skin_id);
			os.marshal(effect_level);
			// weapon is written between effect_level and status. Everything RoleItem.marshal
			// writes sits in that gap, so a change to RoleItem's layout moves every later field of
			// this record.
			os.marshal((LANRAREL.Common.Marshal)weapon);
			os.marshal(status);
			os.marshal(delete_time);
			os.marshal(last_login_time);
			// forbid's contents likewise sit between last_login_time and spouse_id on the wire.
			os.marshal((LANRAREL.Common.Marshal)forbid);
			os.marshal(spouse_id);
			os.marshal(league_id);
			os.marshal(league_join_time);
			os.marshal(league_caste);
			os.marshal(league_contribution);
			os.marshal(league_contribution_total);
			os.marshal(game_config);
			os.marshal(world_tid);
			os.marshal(posx);
			os.marshal(posy);
			os.marshal(posz);
			os.marshal(team_id);
			os.marshal(instance_line_id);
			os.marshal(src_cluster_id);
			os.marshal(data_timestamp);
			os.marshal(spread_status);
			os.marshal(fight_value);
			os.marshal(auction_bar_unlocked);
			os.marshal(marry_id);
			os.marshal(is_return_role);
			os.marshal(last_return_time);
			os.marshal(last_update_time);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref id);
			os.unmarshal(name);
			os.unmarshal(ref create_time);
			os.unmarshal(ref rename_time);
			os.unmarshal(ref gender);
			os.unmarshal(ref prof);
			os.unmarshal(ref branch);
			os.unmarshal(ref level);
			os.unmarshal(ref skin_id);
			os.unmarshal(ref effect_level);
			// Reads the RoleItem back at the same position it was written. The read of status that
			// follows starts only after RoleItem.unmarshal has consumed its part.
			os.unmarshal((LANRAREL.Common.Marshal)weapon);
			os.unmarshal(ref status);
			os.unmarshal(ref delete_time);
			os.unmarshal(ref last_login_time);
			os.unmarshal((LANRAREL.Common.Marshal)forbid);
			os.unmarshal(ref spouse_id);
			os.unmarshal(ref league_id);
			os.unmarshal(ref league_join_time);
			os.unmarshal(ref league_caste);
			os.unmarshal(ref league_contribution);
			os.unmarshal(ref league_contribution_total);
			// game_config is the third Octets and is filled in place between
			// league_contribution_total and world_tid.
			os.unmarshal(game_config);
			os.unmarshal(ref world_tid);
			os.unmarshal(ref posx);
			os.unmarshal(ref posy);
			os.unmarshal(ref posz);
			os.unmarshal(ref team_id);
			os.unmarshal(ref instance_line_id);
			os.unmarshal(ref src_cluster_id);
			os.unmarshal(ref data_timestamp);
			os.unmarshal(ref spread_status);
			os.unmarshal(ref fight_value);
			os.unmarshal(ref auction_bar_unlocked);
			os.unmarshal(ref marry_id);
			os.unmarshal(ref is_return_role);
			os.unmarshal(ref last_return_time);
			os.unmarshal(ref last_update_time);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Record that opens with an Octets accountid rather than a number. It is followed by a long
	/// roleid, a name, three bytes, an int score, two uints, an int and an sbyte.
	/// </summary>
	public class PlatformMemberInfo: LANRAREL.Common.MarshalData
	{
		public LANRAREL.Common.Octets accountid;
		public long roleid;
		public LANRAREL.Common.Octets name;
		public byte level;
		public byte prof;
		public byte gender;
		public int score;
		public uint gate_sid;
		public uint uclient_sid;
		public int cluster_id;
		public sbyte random_register;
		public PlatformMemberInfo()
		{
			accountid = new LANRAREL.Common.Octets();
			roleid = 0L;
			name = new LANRAREL.Common.Octets();
			level = 0;
			prof = 0;
			gender = 0;
			score = 0;
			gate_sid = 0U;
			uclient_sid = 0U;
			cluster_id = 0;
			random_register = 0;
		}
		public override object Clone()
		{
			PlatformMemberInfo temp = new PlatformMemberInfo();
			temp.accountid = (LANRAREL.Common.Octets)accountid.Clone();
			temp.roleid = roleid;
			temp.name = (LANRAREL.Common.Octets)name.Clone();
			temp.level = level;
			temp.prof = prof;
			temp.gender = gender;
			temp.score = score;
			temp.gate_sid = gate_sid;
			temp.uclient_sid = uclient_sid;
			temp.cluster_id = cluster_id;
			temp.random_register = random_register;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(accountid);
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(level);
			os.marshal(prof);
			os.marshal(gender);
			os.marshal(score);
			// gate_sid and uclient_sid are both uint and sent back to back through the same
			// overload, so only the matching line order in unmarshal keeps their values apart.
			os.marshal(gate_sid);
			os.marshal(uclient_sid);
			os.marshal(cluster_id);
			os.marshal(random_register);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// accountid and name are filled in place; the other nine fields are assigned through
			// ref.
			os.unmarshal(accountid);
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref level);
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			os.unmarshal(ref score);
			os.unmarshal(ref gate_sid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref cluster_id);
			os.unmarshal(ref random_register);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Six-field record: a long roleid, an Octets name and four bytes.
	/// </summary>
	public class PlayerBriefInfo: LANRAREL.Common.MarshalData
	{
		public long roleid;
		public LANRAREL.Common.Octets name;
		public byte gender;
		public byte prof;
		public byte branch;
		public byte level;
		public PlayerBriefInfo()
		{
			roleid = 0L;
			name = new LANRAREL.Common.Octets();
			gender = 0;
			prof = 0;
			branch = 0;
			level = 0;
		}
		public override object Clone()
		{
			PlayerBriefInfo temp = new PlayerBriefInfo();
			temp.roleid = roleid;
			temp.name = (LANRAREL.Common.Octets)name.Clone();
			temp.gender = gender;
			temp.prof = prof;
			temp.branch = branch;
			temp.level = level;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			// gender, prof, branch and level all use the byte overload. Their relative order is
			// fixed only by the order of these lines and the matching lines in unmarshal.
			os.marshal(gender);
			os.marshal(prof);
			os.marshal(branch);
			os.marshal(level);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref gender);
			os.unmarshal(ref prof);
			os.unmarshal(ref branch);
			os.unmarshal(ref level);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Ten-field record. It starts with two sbyte fields, then a target id and name, two ranks, a
	/// uint timestamp and three profile values.
	/// </summary>
	public class PlayerPvpLadderEvent: LANRAREL.Common.MarshalData
	{
		public sbyte isattacker;
		public sbyte iswin;
		public long target_id;
		public LANRAREL.Common.Octets target_name;
		/// <summary>
		/// newrank and oldrank are both int yet not adjacent on the wire: newrank follows
		/// target_name, and oldrank follows fight_value.
		/// </summary>
		public int newrank;
		public uint timestamp;
		public byte level;
		public uint fight_value;
		public int oldrank;
		public byte prof;
		public PlayerPvpLadderEvent()
		{
			isattacker = 0;
			iswin = 0;
			target_id = 0L;
			target_name = new LANRAREL.Common.Octets();
			newrank = 0;
			timestamp = 0U;
			level = 0;
			fight_value = 0U;
			oldrank = 0;
			prof = 0;
		}
		public override object Clone()
		{
			PlayerPvpLadderEvent temp = new PlayerPvpLadderEvent();
			temp.isattacker = isattacker;
			temp.iswin = iswin;
			temp.target_id = target_id;
			temp.target_name = (LANRAREL.Common.Octets)target_name.Clone();
			temp.newrank = newrank;
			temp.timestamp = timestamp;
			temp.level = level;
			temp.fight_value = fight_value;
			temp.oldrank = oldrank;
			temp.prof = prof;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// isattacker and iswin are written first, so a reader must take two sbyte values
			// before it reaches target_id.
			os.marshal(isattacker);
			os.marshal(iswin);
			os.marshal(target_id);
			os.marshal(target_name);
			os.marshal(newrank);
			os.marshal(timestamp);
			os.marshal(level);
			os.marshal(fight_value);
			os.marshal(oldrank);
			os.marshal(prof);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref isattacker);
			os.unmarshal(ref iswin);
			os.unmarshal(ref target_id);
			os.unmarshal(target_name);
			os.unmarshal(ref newrank);
			os.unmarshal(ref timestamp);
			os.unmarshal(ref level);
			os.unmarshal(ref fight_value);
			os.unmarshal(ref oldrank);
			os.unmarshal(ref prof);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Four fields in wire order: byte level, uint fight_value, byte gender and an Octets
	/// league_name.
	/// </summary>
	public class PvpLadderBrief: LANRAREL.Common.MarshalData
	{
		public byte level;
		public uint fight_value;
		public byte gender;
		public LANRAREL.Common.Octets league_name;
		public PvpLadderBrief()
		{
			level = 0;
			fight_value = 0U;
			gender = 0;
			league_name = new LANRAREL.Common.Octets();
		}
		public override object Clone()
		{
			PvpLadderBrief temp = new PvpLadderBrief();
			temp.level = level;
			temp.fight_value = fight_value;
			temp.gender = gender;
			temp.league_name = (LANRAREL.Common.Octets)league_name.Clone();
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(level);
			os.marshal(fight_value);
			os.marshal(gender);
			os.marshal(league_name);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref level);
			os.unmarshal(ref fight_value);
			os.unmarshal(ref gender);
			os.unmarshal(league_name);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Wraps a single Octets. marshal and unmarshal each make one call, and unmarshal fills the
	/// existing name object.
	/// </summary>
	public class RandomRoleName: LANRAREL.Common.MarshalData
	{
		public LANRAREL.Common.Octets name;
		public RandomRoleName()
		{
			name = new LANRAREL.Common.Octets();
		}
		public override object Clone()
		{
			RandomRoleName temp = new RandomRoleName();
			temp.name = (LANRAREL.Common.Octets)name.Clone();
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(name);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(name);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Four fields sent as uint id, long sender_id, Octets sender_name and int total_amount.
	/// </summary>
	public class RedPacketBrief: LANRAREL.Common.MarshalData
	{
		public uint id;
		public long sender_id;
		public LANRAREL.Common.Octets sender_name;
		public int total_amount;
		public RedPacketBrief()
		{
			id = 0U;
			sender_id = 0L;
			sender_name = new LANRAREL.Common.Octets();
			total_amount = 0;
		}
		public override object Clone()
		{
			RedPacketBrief temp = new RedPacketBrief();
			temp.id = id;
			temp.sender_id = sender_id;
			temp.sender_name = (LANRAREL.Common.Octets)sender_name.Clone();
			temp.total_amount = total_amount;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(id);
			os.marshal(sender_id);
			os.marshal(sender_name);
			os.marshal(total_amount);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// id is read first. Reading sender_name before sender_id would misalign every read
			// after it, including those of any record that follows in the same stream.
			os.unmarshal(ref id);
			os.unmarshal(ref sender_id);
			os.unmarshal(sender_name);
			os.unmarshal(ref total_amount);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Record that embeds a RedPacketSenderInfo, a single RedPacketReceiverInfo and a vector of
	/// RedPacketReceiverInfo between plain uint and int fields.
	/// </summary>
	public class RedPacketDetail: LANRAREL.Common.MarshalData
	{
		public uint id;
		public LANRAREL.Rpcdata.RedPacketSenderInfo sender;
		public int total_num;
		public int received_num;
		public LANRAREL.Rpcdata.RedPacketReceiverInfo luckiest_receiver;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RedPacketReceiverInfo> receiver_list;
		public RedPacketDetail()
		{
			id = 0U;
			// All three nested objects are created here, so a fresh instance marshals a default
			// sender, a default luckiest_receiver and the newly constructed receiver_list.
			sender = new LANRAREL.Rpcdata.RedPacketSenderInfo();
			total_num = 0;
			received_num = 0;
			luckiest_receiver = new LANRAREL.Rpcdata.RedPacketReceiverInfo();
			receiver_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RedPacketReceiverInfo>();
		}
		public override object Clone()
		{
			RedPacketDetail copy = new RedPacketDetail();
			copy.id = id;
			copy.sender = (LANRAREL.Rpcdata.RedPacketSenderInfo)sender.Clone();
			copy.total_num = total_num;
			copy.received_num = received_num;
			// luckiest_receiver is cloned apart from receiver_list through
			// RedPacketReceiverInfo.Clone, which builds a new instance. The copy's
			// luckiest_receiver is therefore its own object, even if the source's was also placed
			// in its list.
			copy.luckiest_receiver = (LANRAREL.Rpcdata.RedPacketReceiverInfo)luckiest_receiver.Clone();
			copy.receiver_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RedPacketReceiverInfo>)receiver_list.Clone();
			return copy;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(id);
			// sender's five fields are written between id and total_num, and luckiest_receiver's
			// three fields between received_num and the list.
			os.marshal((LANRAREL.Common.Marshal)sender);
			os.marshal(total_num);
			os.marshal(received_num);
			os.marshal((LANRAREL.Common.Marshal)luckiest_receiver);
			os.marshal((LANRAREL.Common.Marshal)receiver_list);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref id);
			// total_num and received_num are read only after RedPacketSenderInfo.unmarshal
			// returns, so the sender layout must match on both ends for these counts to land in
			// the right fields.
			os.unmarshal((LANRAREL.Common.Marshal)sender);
			os.unmarshal(ref total_num);
			os.unmarshal(ref received_num);
			os.unmarshal((LANRAREL.Common.Marshal)luckiest_receiver);
			os.unmarshal((LANRAREL.Common.Marshal)receiver_list);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Three-field entry (long roleid, Octets name, int amount) used both alone and as the element
	/// type of the vector in RedPacketDetail.
	/// </summary>
	public class RedPacketReceiverInfo: LANRAREL.Common.MarshalData
	{
		public long roleid;
		public LANRAREL.Common.Octets name;
		public int amount;
		public RedPacketReceiverInfo()
		{
			roleid = 0L;
			name = new LANRAREL.Common.Octets();
			amount = 0;
		}
		public override object Clone()
		{
			RedPacketReceiverInfo temp = new RedPacketReceiverInfo();
			temp.roleid = roleid;
			temp.name = (LANRAREL.Common.Octets)name.Clone();
			temp.amount = amount;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(amount);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref amount);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Five fields sent as long, Octets, byte, byte, long. It is embedded in RedPacketDetail right
	/// after that record's id.
	/// </summary>
	public class RedPacketSenderInfo: LANRAREL.Common.MarshalData
	{
		public long roleid;
		public LANRAREL.Common.Octets name;
		public byte prof;
		public byte gender;
		public long leagueid;
		public RedPacketSenderInfo()
		{
			roleid = 0L;
			name = new LANRAREL.Common.Octets();
			prof = 0;
			gender = 0;
			leagueid = 0L;
		}
		public override object Clone()
		{
			RedPacketSenderInfo temp = new RedPacketSenderInfo();
			temp.roleid = roleid;
			temp.name = (LANRAREL.Common.Octets)name.Clone();
			temp.prof = prof;
			temp.gender = gender;
			temp.leagueid = leagueid;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(prof);
			os.marshal(gender);
			os.marshal(leagueid);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			// prof and gender share the byte overload, so swapping them here alone would exchange
			// their values without any failure.
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			os.unmarshal(ref leagueid);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Numeric-only record with an int tid and a long team_id. It has no reference-typed fields, so
	/// Clone is a plain field copy.
	/// </summary>
	public class RegisterInfo: LANRAREL.Common.MarshalData
	{
		public int tid;
		public long team_id;
		public RegisterInfo()
		{
			tid = 0;
			team_id = 0L;
		}
		public override object Clone()
		{
			RegisterInfo temp = new RegisterInfo();
			temp.tid = tid;
			temp.team_id = team_id;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(tid);
			os.marshal(team_id);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Swapping these two reads would push the bytes written for one field through the
			// other field's overload, since each read begins where the previous one ended.
			os.unmarshal(ref tid);
			os.unmarshal(ref team_id);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Record of 17 fields, each written and read in declaration order: three counters, three
	/// ushort capacities, six RoleItem vectors and five reserved ints.
	/// </summary>
	public class RoleBag: LANRAREL.Common.MarshalData
	{
		public int db_save_counter;
		/// <summary>
		/// bind_cash is an int here, while Mail.attach_bind_cash is a long, so the two values
		/// travel through different overloads.
		/// </summary>
		public int bind_cash;
		public long money;
		public ushort normal_capacity;
		public ushort equip_capacity;
		public ushort servant_capacity;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> normal_backpack;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> equip_backpack;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> servant_backpack;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> equipment;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> temp_backpack;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> buy_backpack;
		/// <summary>
		/// The five reserved ints are written and read like any other field, so they occupy
		/// positions in the sequence after buy_backpack. Removing them would change what an
		/// enclosing reader finds next.
		/// </summary>
		public int reserved0;
		public int reserved1;
		public int reserved2;
		public int reserved3;
		public int reserved4;
		public RoleBag()
		{
			db_save_counter = 0;
			bind_cash = 0;
			money = 0L;
			normal_capacity = 0;
			equip_capacity = 0;
			servant_capacity = 0;
			// Each of the six vectors is allocated separately. Sharing one instance between two
			// fields would make unmarshal fill that same object more than once in turn.
			normal_backpack = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
			equip_backpack = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
			servant_backpack = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
			equipment = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
			temp_backpack = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
			buy_backpack = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
			reserved0 = 0;
			reserved1 = 0;
			reserved2 = 0;
			reserved3 = 0;
			reserved4 = 0;
		}
		public override object Clone()
		{
			RoleBag copy = new RoleBag();
			copy.db_save_counter = db_save_counter;
			copy.bind_cash = bind_cash;
			copy.money = money;
			copy.normal_capacity = normal_capacity;
			copy.equip_capacity = equip_capacity;
			copy.servant_capacity = servant_capacity;
			// Each vector is cloned on its own; how its RoleItem elements are copied depends on
			// the vector's Clone.
			copy.normal_backpack = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)normal_backpack.Clone();
			copy.equip_backpack = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)equip_backpack.Clone();
			copy.servant_backpack = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)servant_backpack.Clone();
			copy.equipment = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)equipment.Clone();
			copy.temp_backpack = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)temp_backpack.Clone();
			copy.buy_backpack = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)buy_backpack.Clone();
			copy.reserved0 = reserved0;
			copy.reserved1 = reserved1;
			copy.reserved2 = reserved2;
			copy.reserved3 = reserved3;
			copy.reserved4 = reserved4;
			return copy;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(db_save_counter);
			os.marshal(bind_cash);
			os.marshal(money);
			os.marshal(normal_capacity);
			os.marshal(equip_capacity);
			os.marshal(servant_capacity);
			// The six vectors go out in declaration order, normal_backpack through buy_backpack.
			// Reordering them in only one method would put one list's items into another vector on
			// reading.
			os.marshal((LANRAREL.Common.Marshal)normal_backpack);
			os.marshal((LANRAREL.Common.Marshal)equip_backpack);
			os.marshal((LANRAREL.Common.Marshal)servant_backpack);
			os.marshal((LANRAREL.Common.Marshal)equipment);
			os.marshal((LANRAREL.Common.Marshal)temp_backpack);
			os.marshal((LANRAREL.Common.Marshal)buy_backpack);
			os.marshal(reserved0);
			os.marshal(reserved1);
			os.marshal(reserved2);
			os.marshal(reserved3);
			os.marshal(reserved4);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref db_save_counter);
			os.unmarshal(ref bind_cash);
			os.unmarshal(ref money);
			os.unmarshal(ref normal_capacity);
			os.unmarshal(ref equip_capacity);
			os.unmarshal(ref servant_capacity);
			os.unmarshal((LANRAREL.Common.Marshal)normal_backpack);
			os.unmarshal((LANRAREL.Common.Marshal)equip_backpack);
			os.unmarshal((LANRAREL.Common.Marshal)servant_backpack);
			os.unmarshal((LANRAREL.Common.Marshal)equipment);
			os.unmarshal((LANRAREL.Common.Marshal)temp_backpack);
			os.unmarshal((LANRAREL.Common.Marshal)buy_backpack);
			// The reserved fields are the last five reads, and nothing of this record follows
			// them.
			os.unmarshal(ref reserved0);
			os.unmarshal(ref reserved1);
			os.unmarshal(ref reserved2);
			os.unmarshal(ref reserved3);
			os.unmarshal(ref reserved4);
			return os;
		}
	}
}
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Six fields: long roleid, int act_id, two Octets (accountid, name) and two bytes.
	/// </summary>
	public class RoleBindDetail: LANRAREL.Common.MarshalData
	{
		public long roleid;
		public int act_id;
		public LANRAREL.Common.Octets accountid;
		public LANRAREL.Common.Octets name;
		public byte prof;
		public byte gender;
		public RoleBindDetail()
		{
			roleid = 0L;
			act_id = 0;
			accountid = new LANRAREL.Common.Octets();
			name = new LANRAREL.Common.Octets();
			prof = 0;
			gender = 0;
		}
		public override object Clone()
		{
			RoleBindDetail temp = new RoleBindDetail();
			temp.roleid = roleid;
			temp.act_id = act_id;
			temp.accountid = (LANRAREL.Common.Octets)accountid.Clone();
			temp.name = (LANRAREL.Common.Octets)name.Clone();
			temp.prof = prof;
			temp.gender = gender;
			return temp;
		}
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(act_id);
			// accountid and name are adjacent Octets, so swapping them in only one method would
			// exchange their contents without any error.
			os.marshal(accountid);
			os.marshal(name);
			os.marshal(prof);
			os.marshal(gender);
			return os;
		}
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref act_id);
			os.unmarshal(accountid);
			os.unmarshal(name);
			// prof and gender are read last through the byte overload, after both Octets have been
			// filled.
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			return os;
		}
	}
}
