/// <summary>
/// Defines the record classes for binary skill data and reads each one from a BinaryReader in a
/// fixed field order. SKILL_DATA_BASE reads the shared id and name header, and every subclass calls
/// base.ReadData before reading its own fields, so each record begins with that header. The five
/// SDATA_TYPE kinds match the five subclasses: essence, process, effect, buff and learn. Fixed
/// array lengths decide how many values each record consumes, so adding, removing or reordering one
/// read shifts every later field. Some exp_ fields are passed as keys to SkillExpressionMan or
/// UESkill only when a getter is called, after ReadData has filled them.
/// </summary>
public class SkillExpTypes
{
	/// <summary>
	/// The five record kinds are numbered 0 to 4, and SDT_MAX comes last with the value 5, which is
	/// the count of kinds before it.
	/// </summary>
	public enum SDATA_TYPE
	{
		SDT_SKILL_ESSENCE,
		SDT_SKILL_PROCESS,
		SDT_SKILL_EFFECT,
		SDT_SKILL_BUFF,
		SDT_SKILL_LEARN,
		SDT_MAX
	}

	/// <summary>
	/// Shared header for all five record kinds, and the only part they have in common on disk.
	/// </summary>
	public class SKILL_DATA_BASE
	{
		public uint id;
		public string name;

		/// <summary>
		/// BinaryReader reads the id as a 4-byte little-endian value, and the name is then read
		/// through CommonUtility with 32 as its length argument. Subclass overrides depend on this
		/// header being consumed first.
		/// </summary>
		public virtual void ReadData(System.IO.BinaryReader br)
		{
			id = br.ReadUInt32();
			name = CommonUtility.ReadUnicodeString(br, 32);
		}
	}

	public const uint SKILLDATA_VERSION = 26;

	/// <summary>
	/// Holds array lengths and is visible only inside SkillExpTypes. Within this class,
	/// SKILL_PROCESS field initializers use the pre-ref, target and self account data, statepack
	/// and subobj counts. Changing one of those changes how many values ReadData consumes, so it
	/// must still match the data.
	/// </summary>
	private class Exp
	{
		public const int EXP_SKILL_INTONATE_MP_LIMIT_MAX = 4;
		public const int EXP_PRC_FIRE_LIMIT_MAX = 4;
		public const int EXP_PRC_PRE_REF_PARAMS_NUM = 8;
		public const int EXP_PRC_TARGET_ACCOUNT_DATA_NUM = 16;
		public const int EXP_PRC_EXT_HURT_NUM = 8;
		public const int EXP_PRC_SELF_ACCOUNT_DATA_NUM = 64;
		public const int EXP_SKILL_PROCESS_SUBOBJ_NUM = 8;
		public const int EXP_PRC_TARGET_PACK_NUM = 8;
		public const int EXP_PRC_SELF_PACK_NUM = 4;
		public const int EXP_PRC_STATEPACK_NUM = 12;
		public const int EXP_SRC_PRE_LIFEPROF_NUM = 8;
		public const int EXP_LIMIT_LIFEPROF = 8;
		public const int EXP_SKLSTATE_EX_CONDITION_NUM = 3;
		public const int EXP_SKLSTATE_EFFECT_NUM = 5;
		public const int EXP_SKLSTATE_INURE_EX_CONDITION_NUM = 3;
		public const int EXP_SUBPRC_FIRE_LIMIT_NUM = 4;
		public const int EXP_SUBPRC_PRE_REF_PARAMS_NUM = 8;
		public const int EXP_SUBPRC_TARGET_ACCOUNT_DATA_NUM = 16;
		public const int EXP_SUBPRC_EXT_HURT_NUM = 8;
		public const int EXP_SUBPRC_SELF_ACCOUNT_DATA_NUM = 64;
		public const int EXP_SUBPRC_STATEPACK_NUM = 8;
		public const int EXP_TALENTPRC_FIRE_LIMIT_NUM = 4;
		public const int EXP_TALENTPRC_PRE_REF_PARAMS_NUM = 8;
		public const int EXP_TALENTPRC_TARGET_ACCOUNT_DATA_NUM = 16;
		public const int EXP_TALENTPRC_EXT_HURT_NUM = 8;
		public const int EXP_TALENTPRC_SELF_ACCOUNT_DATA_NUM = 64;
		public const int EXP_TALENTPRC_STATEPACK_NUM = 8;
		public const int EXP_TALENTPRC_PUT_SUBOBJ_NUM = 8;
		public const int EXP_TALENT_PROC_MAX = 32;
	}

	/// <summary>
	/// After the header, reads 25 four-byte scalars (100 bytes), then 16 process ids (64 bytes).
	/// </summary>
	public class SKILL_ESSENCE : SkillExpTypes.SKILL_DATA_BASE
	{
		public uint display_name;
		public uint icon_path;
		public uint mask_character;
		public int level_max;
		public uint type;
		public int origin;
		public int use_type;
		public int time_type;
		public int move_type;
		public int time_display_type;
		public int pray_time;
		public int cooldown_id;
		public uint exp_cooldown_time;
		public int cooldown_id2;
		public uint exp_cooldown_time2;
		public bool ignore_big_control;
		public uint exp_mp_value_premise;
		public int select_target_type;
		public int player_state_required;
		public uint buff_premise;
		public uint exp_pray_pursue_distance;
		public uint exp_pray_max_distance;
		public uint learn_id;
		public uint exp_fight_value;
		public uint fight_value_type;
		/// <summary>
		/// The length of this array, 16, sets how many uint32 values ReadData reads for process
		/// ids.
		/// </summary>
		public uint[] process_id = new uint[16];
		/// <summary>
		/// Counts the nonzero process ids. Zero entries stay where they are in the array, so the
		/// ids that are set need not be contiguous. For example, ids {5, 0, 7, 0, …} give
		/// process_num 2, with id 7 still at index 2. The count starts at 0 from this initializer,
		/// and ReadData only ever increments it.
		/// </summary>
		public uint process_num = 0;

		public override void ReadData(System.IO.BinaryReader br)
		{
			base.ReadData(br);

			display_name = br.ReadUInt32();
			icon_path = br.ReadUInt32();
			mask_character = br.ReadUInt32();
			level_max = br.ReadInt32();
			type = br.ReadUInt32();
			origin = br.ReadInt32();
			use_type = br.ReadInt32();
			time_type = br.ReadInt32();
			move_type = br.ReadInt32();
			time_display_type = br.ReadInt32();
			pray_time = br.ReadInt32();
			cooldown_id = br.ReadInt32();
			exp_cooldown_time = br.ReadUInt32();
			cooldown_id2 = br.ReadInt32();
			exp_cooldown_time2 = br.ReadUInt32();
			// The flag is stored as a 4-byte int, and any nonzero value reads as true.
			ignore_big_control = (br.ReadInt32() == 0) ? false : true;
			exp_mp_value_premise = br.ReadUInt32();
			select_target_type = br.ReadInt32();
			player_state_required = br.ReadInt32();
			buff_premise = br.ReadUInt32();
			exp_pray_pursue_distance = br.ReadUInt32();
			exp_pray_max_distance = br.ReadUInt32();
			learn_id = br.ReadUInt32();
			exp_fight_value = br.ReadUInt32();
			fight_value_type = br.ReadUInt32();

			for (int i = 0; i < process_id.Length; i++)
			{
				process_id[i] = br.ReadUInt32();

				if (process_id[i] > 0)
				{
					process_num++;
				}
			}
		}

		/// <summary>
		/// Builds a debug dump that appends one "label = value;\n" line per field in turn and adds
		/// the process id array through CommonUtility.
		/// </summary>
		public override string ToString()
		{
			 string str = "ESSENCE -->";

			str += "id = " + id + ";\n";
			str += "name = " + name + ";\n";

			str += "display_name = " + display_name + ";\n";
			str += "icon_path = " + icon_path + ";\n";
			str += "mask_character = " + mask_character + ";\n";
			str += "level_max = " + level_max + ";\n";
			str += "type = " + type + ";\n";
			str += "origin = " + origin + ";\n";
			str += "use_type = " + use_type + ";\n";
			str += "time_type = " + time_type + ";\n";
			str += "move_type = " + move_type + ";\n";
			str += "time_display_type = " + time_display_type + ";\n";
			str += "cooldown_id = " + cooldown_id + ";\n";
			str += "exp_cooldown_time = " + exp_cooldown_time + ";\n";
			str += "cooldown_id2 = " + cooldown_id2 + ";\n";
			str += "exp_cooldown_time2 = " + exp_cooldown_time2 + ";\n";
			str += "mp_type_premise = " + ignore_big_control + ";\n";
			str += "exp_mp_value_premise = " + exp_mp_value_premise + ";\n";
			str += "select_target_type = " + select_target_type + ";\n";
			str += "player_state_required = " + player_state_required + ";\n";
			str += "buff_premise = " + buff_premise + ";\n";
			str += "exp_pray_pursue_distance = " + exp_pray_pursue_distance + ";\n";
			str += "exp_pray_max_distance = " + exp_pray_max_distance + ";\n";
			str += "learn_id = " + learn_id + ";\n";
			str += "fight_value = " + exp_fight_value + ";\n";
			str += "fight_value_type = " + fight_value_type + ";\n";
			str += "process_id = " + CommonUtility.ConvertListToString (process_id) + ";\n";
			return str;
		}

		/// <summary>
		/// Passes exp_fight_value as an index to UESkill.GetExprNumValueByIndex and casts the
		/// result to int. Call it only after ReadData has filled exp_fight_value.
		/// </summary>
		public int GetFightValue()
		{
			return (int)UESkill.GetExprNumValueByIndex(exp_fight_value);
		}
	}

	/// <summary>
	/// Values are NORMAL = 0, FORWARD_PRAY = 1 and REVERSE_PRAY = 2.
	/// </summary>
	public enum PRAY_TYPE
	{
		NORMAL,
		FORWARD_PRAY,
		REVERSE_PRAY
	}

	/// <summary>
	/// A pair of uint32 keys (8 bytes) with no id or name header, because this class does not
	/// derive from SKILL_DATA_BASE. SKILL_PROCESS embeds four of these.
	/// </summary>
	public class SKILL_ACTION
	{
		public uint exp_name;
		public uint exp_action_time;

		public void ReadData (System.IO.BinaryReader br)
		{
			exp_name = br.ReadUInt32();
			exp_action_time = br.ReadUInt32();
		}

		public override string ToString ()
		{
			string str = "SKILL_ACTION -->";
			
			str += "name = " + exp_name + "; ";
			str += "action_time = " + exp_action_time + "; ";
			return str;
		}

		/// <summary>
		/// Resolves exp_name through SkillExpressionMan and passes preRefParams along unchanged,
		/// null by default.
		/// </summary>
		public string GetName(float[] preRefParams = null)
		{
			return SkillExpressionMan.Instance.GetStringByID(exp_name, preRefParams);
		}

		/// <summary>
		/// Resolves exp_action_time through SkillExpressionMan.GetNumByID and casts the result to
		/// int.
		/// </summary>
		public int GetActionTime(float[] preRefParams = null)
		{
			return (int)SkillExpressionMan.Instance.GetNumByID(exp_action_time, preRefParams);
		}
	}

	/// <summary>
	/// The largest record. After the header come scalars, fixed uint arrays of 8, 16 and 64, 12
	/// state packs, four actions with camera values between them, 8 sub-objects, and the summon
	/// fields.
	/// </summary>
	public class SKILL_PROCESS : SkillExpTypes.SKILL_DATA_BASE
	{
		public class State
		{
			public uint state_id;
			public uint exp_state_time;
			public uint exp_state_probability;
			/// <summary>
			/// State_param is a struct, so new State_param[5] already holds five zeroed elements.
			/// ReadData writes into them in place without allocating each one.
			/// </summary>
			public State_param[] exp_state_param = new State_param[5];

			public override string ToString()
			{
				return "State -->"
					+ "state_id = " + state_id + "; "
					+ "exp_state_param = " + CommonUtility.ConvertListToString(exp_state_param) + "; "
					+ "exp_state_time = " + exp_state_time + "; "
					+ "exp_state_probability = " + exp_state_probability + "; ";
			}
		}

		/// <summary>
		/// Because this is a value type, ReadData assigns through the array element,
		/// states[i].exp_state_param[j], so the stored element changes. Copying the element into a
		/// local first would change only the copy.
		/// </summary>
		public struct State_param
		{
			public uint state_param;
			public uint state_data;
		};

		public struct ExtDamage
		{
			public int	ext_damage_type;
			public uint ext_damage_vale;
		}

		/// <summary>
		/// Each sub-object takes 14 uint32 values from the stream (56 bytes): 10 named values and
		/// then 4 reserved ones.
		/// </summary>
		public class SubObj
		{
			public uint exp_subobj_id = 0;
			public uint exp_subobj_gen_type = 0;
			public uint exp_subobj_gen_angle = 0;
			public uint exp_subobj_gen_distance = 0;
			public uint exp_subobj_gen_prob = 0;
			public uint exp_subobj_replace_perform_id = 0;
			public uint exp_subobj_delay = 0;
			public uint exp_subobj_is3ddir = 0;
			public uint exp_subobj_height = 0;
			public uint exp_subobj_size_ratio = 0;
			public uint[] exp_reserved = new uint[4];

			public void ReadData(System.IO.BinaryReader br)
			{
				exp_subobj_id = br.ReadUInt32();
				exp_subobj_gen_type = br.ReadUInt32();
				exp_subobj_gen_angle = br.ReadUInt32();
				exp_subobj_gen_distance = br.ReadUInt32();
				exp_subobj_gen_prob = br.ReadUInt32();
				exp_subobj_replace_perform_id = br.ReadUInt32();
				exp_subobj_delay = br.ReadUInt32();
				exp_subobj_is3ddir = br.ReadUInt32();
				exp_subobj_height = br.ReadUInt32();
				exp_subobj_size_ratio = br.ReadUInt32();

				// The reserved values must still be read, or the next sub-object and every field
				// after it would start at the wrong offset.
				for (int i = 0; i < exp_reserved.Length; i++)
				{
					exp_reserved[i] = br.ReadUInt32();
				}
			}
		}

		public int type;
		public int damage_type;
		public int req_mp_type;
		public uint exp_req_map_value;
		public uint exp_duration;
		public int player_dir_adjust;
		public int camera_adjust;
		public uint exp_circle_break_condition;
		public uint exp_quit_condition;
		public uint exp_max_charge_time;
		public uint exp_skip_condition;
		public int immune_mask;
		/// <summary>
		/// These arrays are sized from Exp, and ReadData loops to each array's Length, so their
		/// sizes set how many values are read.
		/// </summary>
		public uint[] exp_pre_ref_params = new uint[Exp.EXP_PRC_PRE_REF_PARAMS_NUM];
		public uint[] exp_target_account_data = new uint[Exp.EXP_PRC_TARGET_ACCOUNT_DATA_NUM];
		public int move_type;
		public int move_style;
		public uint exp_move_dis_scale;
		public int move_param;
		public uint exp_move_dis_min;
		public uint exp_move_dis_max;
		public uint[] exp_self_account_data = new uint[Exp.EXP_PRC_SELF_ACCOUNT_DATA_NUM];
		public int range_type;
		public uint exp_range_param1;
		public uint exp_range_param2;
		public int target_type;
		public uint exp_max_coverage;
		public int target_affect_dt;
		public int target_affect_dl;
		public uint exp_target_affect_fs;
		/// <summary>
		/// The entries stay null until ReadData creates each State. ToString calls ToString on
		/// every entry, so ReadData must run before ToString.
		/// </summary>
		public State[] states = new State[Exp.EXP_PRC_STATEPACK_NUM];
		/// <summary>
		/// The action objects are allocated here so ReadData can fill them in place without
		/// creating new ones.
		/// </summary>
		public SKILL_ACTION action = new SKILL_ACTION();
		public SKILL_ACTION servant_action = new SKILL_ACTION();
		public SKILL_ACTION following_action = new SKILL_ACTION();
		public float cam_modify_pitch;
		public float cam_modify_yaw;
		public float cam_modify_distance;
		public int cam_modify_time;
		public SKILL_ACTION victim_action = new SKILL_ACTION();
		public uint cam_animation_path;
		public SubObj[] subobj = new SubObj[Exp.EXP_SKILL_PROCESS_SUBOBJ_NUM];
		public int id_summon_monster;
		/// <summary>
		/// These enum fields are read as int32 and cast. A C# enum cast does not check its value,
		/// so a number with no named member is kept as it is.
		/// </summary>
		public GNETSKILL.GEN_MONSTER_TYPE generate_type;
		public uint exp_gen_range;
		public uint exp_gen_angle;
		public uint exp_gen_distance;
		public uint exp_gen_time;
		public uint exp_gen_number;
		public uint exp_gen_maxhp;
		public uint exp_gen_level;
		public uint exp_gen_attack;
		public GNETSKILL.MONSTER_CAMP_TYPE camp_type;
		public GNETSKILL.EXP_CAMP_MASK camp_mask;
		public int count_ctrl_group_id;
		public uint exp_count_max;
		public GNETSKILL.MAX_PROC_TYPE max_proc_type;
		public GNETSKILL.SUMMONER_DIE_PROC_TYPE summoner_die_proc;
		public float min_judge_height;
		public float max_judge_height;

		public override void ReadData(System.IO.BinaryReader br)
		{
			base.ReadData(br);
			type = br.ReadInt32();
			damage_type = br.ReadInt32();
			req_mp_type = br.ReadInt32();
			exp_req_map_value = br.ReadUInt32();
			exp_duration = br.ReadUInt32();
			player_dir_adjust = br.ReadInt32();
			camera_adjust = br.ReadInt32();
			exp_circle_break_condition = br.ReadUInt32();
			exp_quit_condition = br.ReadUInt32();
			exp_max_charge_time = br.ReadUInt32();
			exp_skip_condition = br.ReadUInt32();
			immune_mask = br.ReadInt32();

			// Reads 8 pre-ref values, followed directly by 16 target account values.
			for(int i = 0; i < exp_pre_ref_params.Length; i ++)
			{
				exp_pre_ref_params[i] = br.ReadUInt32();
			}

			for(int i = 0; i < exp_target_account_data.Length; i++)
			{
				exp_target_account_data[i] = br.ReadUInt32();
			}

			move_type = br.ReadInt32();
			move_style = br.ReadInt32();
			exp_move_dis_scale = br.ReadUInt32();
			move_param = br.ReadInt32();
			exp_move_dis_min = br.ReadUInt32();
			exp_move_dis_max = br.ReadUInt32();

			// Reads 64 self account values, 256 bytes in all.
			for(int i = 0; i < exp_self_account_data.Length; i++)
			{
				exp_self_account_data[i] = br.ReadUInt32();
			}

			range_type = br.ReadInt32();
			exp_range_param1 = br.ReadUInt32();
			exp_range_param2 = br.ReadUInt32();
			target_type = br.ReadInt32();
			exp_max_coverage = br.ReadUInt32();
			target_affect_dt = br.ReadInt32();
			target_affect_dl = br.ReadInt32();
			exp_target_affect_fs = br.ReadUInt32();

			// Each state takes 13 uint32 values: the id, five param/data pairs, then time and
			// probability. Across 12 states that is 156 values, or 624 bytes.
			for(int i = 0; i < states.Length; i++)
			{
				states[i] = new State();
				states[i].state_id = br.ReadUInt32();

				for(int j = 0; j < states[i].exp_state_param.Length; j++)
				{
					states[i].exp_state_param[j].state_param = br.ReadUInt32();
					states[i].exp_state_param[j].state_data = br.ReadUInt32();
				}

				states[i].exp_state_time = br.ReadUInt32();
				states[i].exp_state_probability = br.ReadUInt32();
			}

			// The four actions are not contiguous. After three actions come three floats and an
			// int for the camera (16 bytes), then victim_action, then cam_animation_path.
			action.ReadData(br);
			servant_action.ReadData(br);
			following_action.ReadData(br);
			// ReadSingle reads a 4-byte IEEE 754 float.
			cam_modify_pitch = br.ReadSingle();
			cam_modify_yaw = br.ReadSingle();
			cam_modify_distance = br.ReadSingle();
			cam_modify_time = br.ReadInt32();
			victim_action.ReadData(br);
			cam_animation_path = br.ReadUInt32();

			// Creates a new SubObj for each slot and lets it read its own 14 values, which is 448
			// bytes for all 8.
			for(int i = 0; i < subobj.Length; i++)
			{
				subobj[i] = new SubObj();
				subobj[i].ReadData(br);
			}

			id_summon_monster = br.ReadInt32();
			// The summon block is read as int32 and uint32 values, then ends with two floats for
			// the judge heights.
			generate_type = (GNETSKILL.GEN_MONSTER_TYPE)br.ReadInt32();
			exp_gen_range = br.ReadUInt32();
			exp_gen_angle = br.ReadUInt32();
			exp_gen_distance = br.ReadUInt32();
			exp_gen_time = br.ReadUInt32();
			exp_gen_number = br.ReadUInt32();
			exp_gen_maxhp = br.ReadUInt32();
			exp_gen_level = br.ReadUInt32();
			exp_gen_attack = br.ReadUInt32();
			camp_type = (GNETSKILL.MONSTER_CAMP_TYPE)br.ReadInt32();
			camp_mask = (GNETSKILL.EXP_CAMP_MASK)br.ReadInt32();
			count_ctrl_group_id = br.ReadInt32();
			exp_count_max = br.ReadUInt32();
			max_proc_type = (GNETSKILL.MAX_PROC_TYPE)br.ReadInt32();
			summoner_die_proc = (GNETSKILL.SUMMONER_DIE_PROC_TYPE)br.ReadInt32();
			min_judge_height = br.ReadSingle();
			max_judge_height = br.ReadSingle();
		}

		/// <summary>
		/// Builds a debug dump of the scalars and arrays, then one line per state prefixed with its
		/// index. The four actions are printed in the order action, servant, following, victim.
		/// </summary>
		public override string ToString()
		{
			string str = "PROCESS -->";

			str += "id = " + id + ";\n";
			str += "name = " + name + ";\n";
			str += "type = " + type + ";\n";
			str += "damage_type = " + damage_type + ";\n";
			str += "req_mp_type = " + req_mp_type + ";\n";
			str += "exp_req_map_value = " + exp_req_map_value + ";\n";
			str += "exp_duration = " + exp_duration + ";\n";
			str += "player_dir_adjust = " + player_dir_adjust + ";\n";
			str += "camera_adjust = " + camera_adjust + ";\n";
			str += "exp_circle_break_condition = " + exp_circle_break_condition + ";\n";
			str += "exp_quit_condition = " + exp_quit_condition + ";\n";
			str += "exp_max_charge_time = " + exp_max_charge_time + ";\n";
			str += "exp_skip_condition = " + exp_skip_condition + ";\n";
			str += "immune_mask = " + immune_mask + ";\n";
			str += "camera_adjust = " + camera_adjust + ";\n";
			str += "exp_pre_ref_params = " + CommonUtility.ConvertListToString(exp_pre_ref_params) + ";\n";
			str += "exp_target_account_data = " + CommonUtility.ConvertListToString(exp_target_account_data) + ";\n";
			str += "move_type = " + move_type + ";\n";
			str += "move_style = " + move_style + ";\n";
			str += "exp_move_dis_scale = " + exp_move_dis_scale + ";\n";
			str += "move_dir_angle = " + move_param + ";\n";
			str += "exp_move_dis_min = " + exp_move_dis_min + ";\n";
			str += "move_dis_max = " + exp_move_dis_max + ";\n";
			str += "exp_self_account_data = " + CommonUtility.ConvertListToString(exp_self_account_data) + ";\n";
			str += "range_type = " + range_type + ";\n";
			str += "exp_range_param1 = " + exp_range_param1 + ";\n";
			str += "exp_range_param2 = " + exp_range_param2 + ";\n";
			str += "target_type = " + target_type + ";\n";
			str += "exp_max_coverage = " + exp_max_coverage + ";\n";
			str += "target_affect_dt = " + target_affect_dt + ";\n";
			str += "target_affect_dl = " + target_affect_dl + ";\n";
			str += "exp_target_affect_fs = " + exp_target_affect_fs + ";\n";
			str += "states = \n";

			// Gives the index printed before each state, counting from 0.
			int i = 0;
			foreach (var item in states)
			{
				str += i + " " + item.ToString() + "\n";
				i++;
			}

			str += "action = " + action.ToString() + ";\n";
			str += "action = " + servant_action.ToString() + ";\n";
			str += "action = " + following_action.ToString() + ";\n";
			str += "action = " + victim_action.ToString() + ";\n";
			str += "id_summon_monster = " + id_summon_monster + ";\n";
			str += "count_max = " + exp_count_max + ";\n";
			return str;
		}

		/// <summary>
		/// Looks up cam_animation_path as a string through SkillExpressionMan and passes
		/// preRefParams along unchanged.
		/// </summary>
		public string GetName(float[] preRefParams = null)
		{
			return SkillExpressionMan.Instance.GetStringByID(cam_animation_path, preRefParams);
		}
	}

	/// <summary>
	/// After the header, reads two more strings the same way the base reads the name, each with 32
	/// as the length argument.
	/// </summary>
	public class SKILL_EFFECT : SkillExpTypes.SKILL_DATA_BASE
	{
		public string execute_way;
		public string mask;

		/// <summary>
		/// The header must come first, so the base read runs before the two strings.
		/// </summary>
		public override void ReadData(System.IO.BinaryReader br)
		{
			base.ReadData(br);

			execute_way = CommonUtility.ReadUnicodeString(br, 32);
			mask = CommonUtility.ReadUnicodeString(br, 32);
		}

		public override string ToString()
		{
			string str = "Effect -->";
			str += "id = " + id + ";\n";
			str += "name = " + name + ";\n";

			str += "execute_way = " + execute_way + ";\n";
			str += "mask = " + mask + ";\n";
			return str;
		}
	}

	/// <summary>
	/// After the header come 23 four-byte scalars, then 3 work conditions of three int32 each, 5
	/// effects (uint, float, int), 3 quit conditions of two int32 each, and finally three int32
	/// values, a flag and three camera floats.
	/// </summary>
	public class SKILL_BUFF : SkillExpTypes.SKILL_DATA_BASE
	{
		/// <summary>
		/// ReadData is an instance method on a struct, so workConditon[i].ReadData(br) changes the
		/// array element itself. The same call made on a local copy would leave the array zeroed.
		/// </summary>
		public struct WorkCondition
		{
			public int condition_ex;
			public int condition_ex_param;
			public int condition_ex_max;

			public void ReadData(System.IO.BinaryReader br)
			{
				condition_ex = br.ReadInt32();
				condition_ex_param = br.ReadInt32();
				condition_ex_max = br.ReadInt32();
			}
		}

		/// <summary>
		/// Each effect reads a uint32 id, a float value and an int32 parameter, 12 bytes in all.
		/// </summary>
		public struct Effect
		{
			public uint effect;
			public float effect_data;
			public int effect_param;

			public void ReadData(System.IO.BinaryReader br)
			{
				effect = br.ReadUInt32();
				effect_data = br.ReadSingle();
				effect_param = br.ReadInt32();
			}
		}

		public struct QuitCondition
		{
			public int condition_ex;
			public int condition_ex_param;

			public void ReadData(System.IO.BinaryReader br)
			{
				condition_ex = br.ReadInt32();
				condition_ex_param = br.ReadInt32();
			}
		}

		/// <summary>
		/// These three constants size the condition and effect arrays below, and ReadData loops to
		/// each array's Length, so they set how many entries are read.
		/// </summary>
		public const int EXP_SKLSTATE_WORK_CONDITION_NUM = 3;
		public const int EXP_SKLSTATE_EFFECT_NUM = 5;
		public const int EXP_SKLSTATE_QUIT_CONDITION_NUM = 3;
		public uint icon;
		public int priority;
		public int attach_visual_id;
		public int activate_visual_id;
		public uint takeEffectDes;
		public int buffdes;
		public int reserved;
		public int attNameID;
		public uint shaderid;
		public float shape_change;
		public float color_change;
		public uint type;
		public int level_lower_limit;
		public int level_upper_limit;
		public uint character_limit;
		public int time_type;
		public int duration;
		public bool is_count_buff;
		public int buff_count;
		public int debuff;
		public int attrib_state_anti;
		public int condition;
		public int initial;
		public WorkCondition[] workConditon = new WorkCondition[EXP_SKLSTATE_WORK_CONDITION_NUM];
		public Effect[] effect = new Effect[EXP_SKLSTATE_EFFECT_NUM];
		public QuitCondition[] quitCondition = new QuitCondition[EXP_SKLSTATE_QUIT_CONDITION_NUM];
		public int pile_up;
		public int pile_num_max;
		public uint props;
		public bool doModifyCam;
		public float camPitchMax;
		public float camPitchMin;
		public float camDistance;

		public override void ReadData(System.IO.BinaryReader br)
		{
			base.ReadData(br);

			icon = br.ReadUInt32();
			priority = br.ReadInt32();
			attach_visual_id = br.ReadInt32();
			activate_visual_id = br.ReadInt32();
			takeEffectDes = br.ReadUInt32();
			buffdes = br.ReadInt32();
			reserved = br.ReadInt32();
			attNameID = br.ReadInt32();
			shaderid = br.ReadUInt32();
			shape_change = br.ReadSingle();
			color_change = br.ReadSingle();
			type = br.ReadUInt32();
			level_lower_limit = br.ReadInt32();
			level_upper_limit = br.ReadInt32();
			character_limit = br.ReadUInt32();
			time_type = br.ReadInt32();
			duration = br.ReadInt32();
			// Stored as an int32, and any nonzero value reads as true.
			is_count_buff = (br.ReadInt32() == 0) ? false : true;
			buff_count = br.ReadInt32();
			debuff = br.ReadInt32();
			attrib_state_anti = br.ReadInt32();
			condition = br.ReadInt32();
			initial = br.ReadInt32();

			for (int i = 0; i < workConditon.Length; i++)
			{
				workConditon[i].ReadData(br);
			}

			for (int i = 0; i < effect.Length; i++)
			{
				effect[i].ReadData(br);
			}

			for (int i = 0; i < quitCondition.Length; i++)
			{
				quitCondition[i].ReadData(br);
			}

			pile_up = br.ReadInt32();
			pile_num_max = br.ReadInt32();
			props = br.ReadUInt32();

			// The camera flag is read as an int32 and counts as true when nonzero. The three
			// floats after it are read whatever its value.
			doModifyCam = (br.ReadInt32() == 0) ? false : true;
			camPitchMax = br.ReadSingle();
			camPitchMin = br.ReadSingle();
			camDistance = br.ReadSingle();
		}

		/// <summary>
		/// Casts attNameID to uint before the lookup. In C#'s default unchecked context a negative
		/// id wraps, so -1 becomes 4294967295.
		/// </summary>
		public string GetAttName()
		{
			return SkillExpressionMan.Instance.GetStringByID((uint)attNameID);
		}
	}

	/// <summary>
	/// After the header, reads six int32 values and then three tables of 120 int32 each (1440
	/// bytes).
	/// </summary>
	public class SKILL_LEARN : SkillExpTypes.SKILL_DATA_BASE
	{
		public int skill_id;
		public int init_unlock_level;
		public int init_unlock_money;
		public int init_unlock_tool_id;
		public int init_unlock_tool_num;
		public int upgrade_tool_id;
		/// <summary>
		/// These arrays stay null until ReadData allocates them, and each ReadData call replaces
		/// them with new arrays of 120.
		/// </summary>
		public int[] upgradeMoney;
		public int[] upgradetool_num;
		public int[] upgradeContribute;

		public override void ReadData(System.IO.BinaryReader br)
		{
			base.ReadData(br);

			skill_id = br.ReadInt32();
			init_unlock_level = br.ReadInt32();
			init_unlock_money = br.ReadInt32();
			init_unlock_tool_id = br.ReadInt32();
			init_unlock_tool_num = br.ReadInt32();
			upgrade_tool_id = br.ReadInt32();

			upgradeMoney = new int[120];
			for (int i = 0; i < upgradeMoney.Length; i++)
			{
				upgradeMoney[i] = br.ReadInt32();
			}

			upgradetool_num = new int[120];
			for (int i = 0; i < upgradetool_num.Length; i++)
			{
				upgradetool_num[i] = br.ReadInt32();
			}

			upgradeContribute = new int[120];
			for (int i = 0; i < upgradeContribute.Length; i++)
			{
				upgradeContribute[i] = br.ReadInt32();
			}
		}
	}
}
