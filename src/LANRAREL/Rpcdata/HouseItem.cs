/*
 * Describes one house entry with ten fields and moves it through an OctetsStream. marshal and
 * unmarshal process the fields in one shared order. role_name is the only reference-type field, so
 * it is the only field Clone copies through a Clone call and the only one unmarshal fills in place
 * rather than by ref.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class HouseItem : LANRAREL.Common.MarshalData
    {
        public HouseItem ()
        {
            house_id = 0;
            prof = 0;
            gender = 0;
            roleid = 0;
            role_name = new LANRAREL.Common.Octets ();
            house_type = 0;
            is_friend = 0;
            is_leaguemate = 0;
            indoor_tid = 0;
            is_have_gift = 0;
        }

        public override object Clone ()
        {
            HouseItem o = new HouseItem ();
            o.house_id = this.house_id;
            o.prof = this.prof;
            o.gender = this.gender;
            o.roleid = this.roleid;
            o.role_name = (LANRAREL.Common.Octets)this.role_name.Clone ();
            o.house_type = this.house_type;
            o.is_friend = this.is_friend;
            o.is_leaguemate = this.is_leaguemate;
            o.indoor_tid = this.indoor_tid;
            o.is_have_gift = this.is_have_gift;
            return o;
        }

        /// <summary>
        /// The overload used for each field follows its declared type. house_id is a ushort,
        /// is_friend and is_leaguemate are sbyte, and is_have_gift is byte. Editing any of these
        /// types changes the bytes written, and unmarshal must change with it.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.house_id);
            os.marshal (this.prof);
            os.marshal (this.gender);
            os.marshal (this.roleid);
            os.marshal (this.role_name);
            os.marshal (this.house_type);
            os.marshal (this.is_friend);
            os.marshal (this.is_leaguemate);
            os.marshal (this.indoor_tid);
            os.marshal (this.is_have_gift);
            return os;
        }

        /// <summary>
        /// Reads the ten fields in exactly the order marshal wrote them. If the order here drifts
        /// from marshal, every field after the mismatch is decoded from the wrong position.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.house_id);
            os.unmarshal (ref this.prof);
            os.unmarshal (ref this.gender);
            os.unmarshal (ref this.roleid);
            os.unmarshal (this.role_name);
            os.unmarshal (ref this.house_type);
            os.unmarshal (ref this.is_friend);
            os.unmarshal (ref this.is_leaguemate);
            os.unmarshal (ref this.indoor_tid);
            os.unmarshal (ref this.is_have_gift);
            return os;
        }

        /// <summary>
        /// house_id is the only ushort in this type. Its width on the wire follows from that
        /// declared type.
        /// </summary>
        public ushort house_id;
        public byte prof;
        public byte gender;
        public long roleid;
        public LANRAREL.Common.Octets role_name;
        public int house_type;
        public sbyte is_friend;
        public sbyte is_leaguemate;
        public int indoor_tid;
        public byte is_have_gift;
    }
}
