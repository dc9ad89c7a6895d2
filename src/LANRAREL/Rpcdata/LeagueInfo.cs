/*
 * Holds a full league record of thirty-eight fields: numbers, five Octets fields and eight
 * RpcDataVector lists. Those lists use the element types LeagueMemberInfo, LeagueCasteNameInfo,
 * LeagueRightsInfo, LeagueApplyInfo, LeagueMessageInfo, LeagueBossInfo, LeagueCasteSkillItemInfo
 * and LeagueImpeachInfo. marshal and unmarshal walk all thirty-eight fields in one fixed order,
 * handing each list to the stream as a single unit. Clone builds a separate record, copying
 * numbers by value and every Octets and list through its own Clone.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class LeagueInfo : LANRAREL.Common.MarshalData
    {
        /// <summary>
        /// Every reference field is allocated here, both the Octets and the vectors. unmarshal
        /// passes these objects without ref, so it can only fill what already exists.
        /// </summary>
        public LeagueInfo ()
        {
            league_id = 0;
            league_name = new LANRAREL.Common.Octets ();
            announce = new LANRAREL.Common.Octets ();
            level = 0;
            development = 0;
            status = 0;
            reputation = new LANRAREL.Common.Octets ();
            inc_reputation = new LANRAREL.Common.Octets ();
            create_time = 0;
            dismiss_time = 0;
            chairman_id = 0;
            // The eight vectors start empty. Their element types are the other MarshalData
            // classes, so each list's contents are encoded through those element types.
            members = new LANRAREL.Common.RpcDataVector<LeagueMemberInfo> ();
            castenames = new LANRAREL.Common.RpcDataVector<LeagueCasteNameInfo> ();
            rights = new LANRAREL.Common.RpcDataVector<LeagueRightsInfo> ();
            applys = new LANRAREL.Common.RpcDataVector<LeagueApplyInfo> ();
            messages = new LANRAREL.Common.RpcDataVector<LeagueMessageInfo> ();
            banquet_open_times = 0;
            full_members_num = 0;
            reserve_members_num = 0;
            auto_join_switch = 0;
            auto_join_level_min = 0;
            boss_infos = new LANRAREL.Common.RpcDataVector<LeagueBossInfo> ();
            update_boss_info_time = new LANRAREL.Common.Octets ();
            save_time = 0;
            skill_info = new LANRAREL.Common.RpcDataVector<LeagueCasteSkillItemInfo> ();
            camp_id = 0;
            impeach_infos = new LANRAREL.Common.RpcDataVector<LeagueImpeachInfo> ();
            impeach_start_time = 0;
            reserved0 = 0;
            reserved1 = 0;
            reserved2 = 0;
            reserved3 = 0;
            reserved4 = 0;
            reserved5 = 0;
            reserved6 = 0;
            reserved7 = 0;
            reserved8 = 0;
            reserved9 = 0;
        }

        /// <summary>
        /// Each Octets and vector field takes the result of its Clone, cast back to the field's
        /// type. Adding a reference field later means adding it here too, or the copy keeps the
        /// constructor's empty instance.
        /// </summary>
        public override object Clone ()
        {
            LeagueInfo o = new LeagueInfo ();
            o.league_id = this.league_id;
            o.league_name = (LANRAREL.Common.Octets)this.league_name.Clone ();
            o.announce = (LANRAREL.Common.Octets)this.announce.Clone ();
            o.level = this.level;
            o.development = this.development;
            o.status = this.status;
            o.reputation = (LANRAREL.Common.Octets)this.reputation.Clone ();
            o.inc_reputation = (LANRAREL.Common.Octets)this.inc_reputation.Clone ();
            o.create_time = this.create_time;
            o.dismiss_time = this.dismiss_time;
            o.chairman_id = this.chairman_id;
            // The five league lists are cloned one by one in the same order they are declared.
            o.members = (LANRAREL.Common.RpcDataVector<LeagueMemberInfo>)this.members.Clone ();
            o.castenames = (LANRAREL.Common.RpcDataVector<LeagueCasteNameInfo>)this.castenames.Clone ();
            o.rights = (LANRAREL.Common.RpcDataVector<LeagueRightsInfo>)this.rights.Clone ();
            o.applys = (LANRAREL.Common.RpcDataVector<LeagueApplyInfo>)this.applys.Clone ();
            o.messages = (LANRAREL.Common.RpcDataVector<LeagueMessageInfo>)this.messages.Clone ();
            o.banquet_open_times = this.banquet_open_times;
            o.full_members_num = this.full_members_num;
            o.reserve_members_num = this.reserve_members_num;
            o.auto_join_switch = this.auto_join_switch;
            o.auto_join_level_min = this.auto_join_level_min;
            o.boss_infos = (LANRAREL.Common.RpcDataVector<LeagueBossInfo>)this.boss_infos.Clone ();
            o.update_boss_info_time = (LANRAREL.Common.Octets)this.update_boss_info_time.Clone ();
            o.save_time = this.save_time;
            o.skill_info = (LANRAREL.Common.RpcDataVector<LeagueCasteSkillItemInfo>)this.skill_info.Clone ();
            o.camp_id = this.camp_id;
            o.impeach_infos = (LANRAREL.Common.RpcDataVector<LeagueImpeachInfo>)this.impeach_infos.Clone ();
            o.impeach_start_time = this.impeach_start_time;
            o.reserved0 = this.reserved0;
            o.reserved1 = this.reserved1;
            o.reserved2 = this.reserved2;
            o.reserved3 = this.reserved3;
            o.reserved4 = this.reserved4;
            o.reserved5 = this.reserved5;
            o.reserved6 = this.reserved6;
            o.reserved7 = this.reserved7;
            o.reserved8 = this.reserved8;
            o.reserved9 = this.reserved9;
            return o;
        }

        /// <summary>
        /// The call order here is the wire layout for the whole record. A reader recovers each
        /// field only by position, so any change must be made identically in unmarshal. Otherwise
        /// every later field, including the list contents, is read from the wrong bytes.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.league_id);
            os.marshal (this.league_name);
            os.marshal (this.announce);
            os.marshal (this.level);
            os.marshal (this.development);
            os.marshal (this.status);
            // reputation and inc_reputation are Octets, not numbers. They are written through the
            // same overload as the names.
            os.marshal (this.reputation);
            os.marshal (this.inc_reputation);
            os.marshal (this.create_time);
            os.marshal (this.dismiss_time);
            os.marshal (this.chairman_id);
            // Each vector goes to the stream as one unit. Its size and elements take as many
            // positions as the list holds, so the offset of every later field depends on these
            // lists.
            os.marshal (this.members);
            os.marshal (this.castenames);
            os.marshal (this.rights);
            os.marshal (this.applys);
            os.marshal (this.messages);
            os.marshal (this.banquet_open_times);
            os.marshal (this.full_members_num);
            os.marshal (this.reserve_members_num);
            os.marshal (this.auto_join_switch);
            os.marshal (this.auto_join_level_min);
            // update_boss_info_time is an Octets field, not a number. It is written through the
            // Octets overload, between boss_infos and save_time.
            os.marshal (this.boss_infos);
            os.marshal (this.update_boss_info_time);
            os.marshal (this.save_time);
            os.marshal (this.skill_info);
            // camp_id is a byte, so its overload differs from the int fields around it. Changing
            // its type changes the layout from here onward.
            os.marshal (this.camp_id);
            os.marshal (this.impeach_infos);
            os.marshal (this.impeach_start_time);
            // The ten reserved ints close the layout. They are written even when zero, so they
            // always occupy the last ten positions.
            os.marshal (this.reserved0);
            os.marshal (this.reserved1);
            os.marshal (this.reserved2);
            os.marshal (this.reserved3);
            os.marshal (this.reserved4);
            os.marshal (this.reserved5);
            os.marshal (this.reserved6);
            os.marshal (this.reserved7);
            os.marshal (this.reserved8);
            os.marshal (this.reserved9);
            return os;
        }

        /// <summary>
        /// Mirrors marshal line for line across all thirty-eight fields. Value fields are
        /// overwritten through ref. Octets and vector fields are filled inside the instances the
        /// constructor created.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.league_id);
            os.unmarshal (this.league_name);
            os.unmarshal (this.announce);
            os.unmarshal (ref this.level);
            os.unmarshal (ref this.development);
            os.unmarshal (ref this.status);
            os.unmarshal (this.reputation);
            os.unmarshal (this.inc_reputation);
            os.unmarshal (ref this.create_time);
            os.unmarshal (ref this.dismiss_time);
            os.unmarshal (ref this.chairman_id);
            // The lists are read in the same sequence marshal wrote them: members, castenames,
            // rights, applys, messages. Only then does reading continue with the byte fields.
            os.unmarshal (this.members);
            os.unmarshal (this.castenames);
            os.unmarshal (this.rights);
            os.unmarshal (this.applys);
            os.unmarshal (this.messages);
            os.unmarshal (ref this.banquet_open_times);
            os.unmarshal (ref this.full_members_num);
            os.unmarshal (ref this.reserve_members_num);
            os.unmarshal (ref this.auto_join_switch);
            os.unmarshal (ref this.auto_join_level_min);
            os.unmarshal (this.boss_infos);
            os.unmarshal (this.update_boss_info_time);
            os.unmarshal (ref this.save_time);
            os.unmarshal (this.skill_info);
            os.unmarshal (ref this.camp_id);
            os.unmarshal (this.impeach_infos);
            os.unmarshal (ref this.impeach_start_time);
            os.unmarshal (ref this.reserved0);
            os.unmarshal (ref this.reserved1);
            os.unmarshal (ref this.reserved2);
            os.unmarshal (ref this.reserved3);
            os.unmarshal (ref this.reserved4);
            os.unmarshal (ref this.reserved5);
            os.unmarshal (ref this.reserved6);
            os.unmarshal (ref this.reserved7);
            os.unmarshal (ref this.reserved8);
            os.unmarshal (ref this.reserved9);
            return os;
        }

        /// <summary>
        /// Time fields differ in width: create_time and dismiss_time are long, while save_time and
        /// impeach_start_time are int. Each width fixes which overload encodes the field.
        /// </summary>
        public long league_id;
        public LANRAREL.Common.Octets league_name;
        public LANRAREL.Common.Octets announce;
        public ushort level;
        public uint development;
        public uint status;
        public LANRAREL.Common.Octets reputation;
        public LANRAREL.Common.Octets inc_reputation;
        public long create_time;
        public long dismiss_time;
        public long chairman_id;
        public LANRAREL.Common.RpcDataVector<LeagueMemberInfo> members;
        public LANRAREL.Common.RpcDataVector<LeagueCasteNameInfo> castenames;
        public LANRAREL.Common.RpcDataVector<LeagueRightsInfo> rights;
        public LANRAREL.Common.RpcDataVector<LeagueApplyInfo> applys;
        public LANRAREL.Common.RpcDataVector<LeagueMessageInfo> messages;
        /// <summary>
        /// banquet_open_times is signed while the four byte fields after it are unsigned.
        /// </summary>
        public sbyte banquet_open_times;
        public byte full_members_num;
        public byte reserve_members_num;
        public byte auto_join_switch;
        public byte auto_join_level_min;
        public LANRAREL.Common.RpcDataVector<LeagueBossInfo> boss_infos;
        public LANRAREL.Common.Octets update_boss_info_time;
        public int save_time;
        public LANRAREL.Common.RpcDataVector<LeagueCasteSkillItemInfo> skill_info;
        public byte camp_id;
        public LANRAREL.Common.RpcDataVector<LeagueImpeachInfo> impeach_infos;
        public int impeach_start_time;
        public int reserved0;
        public int reserved1;
        public int reserved2;
        public int reserved3;
        public int reserved4;
        public int reserved5;
        public int reserved6;
        public int reserved7;
        public int reserved8;
        public int reserved9;
    }
}
