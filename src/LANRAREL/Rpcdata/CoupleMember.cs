/*
 * Holds twenty-six fields: marry_id, the husband and wife ids, remove_eng and divorce timeout and
 * sponser values, per-side level, prof, name, gender, first flag and time, plus wedding_index,
 * marry_status, intimacy and four reserved ints. Clone copies every value and clones both Octets
 * names, and marshal and unmarshal move the fields in declaration order.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CoupleMember : LANRAREL.Common.MarshalData
    {
        public long marry_id;
        public long husband;
        public long wife;
        public long remove_eng_timeout;
        public long remove_eng_sponser;
        public int wedding_index;
        public sbyte marry_status;
        public byte husband_level;
        public byte wife_level;
        public byte husband_prof;
        public byte wife_prof;
        public LANRAREL.Common.Octets husband_name;
        public LANRAREL.Common.Octets wife_name;
        public byte husband_gender;
        public byte wife_gender;
        public long divorce_timeout;
        public long divorce_sponser;
        public sbyte husband_first;
        public sbyte wife_first;
        public long husband_time;
        public long wife_time;
        public int intimacy;
        public int reserved0;
        public int reserved1;
        public int reserved2;
        public int reserved3;

        /// <summary>
        /// husband_name and wife_name are the only fields allocated here; unmarshal fills those two
        /// Octets in place, while every numeric field starts at zero.
        /// </summary>
        public CoupleMember() { marry_id = (long)0;husband = (long)0;wife = (long)0;remove_eng_timeout = (long)0;remove_eng_sponser = (long)0;wedding_index = (int)0;marry_status = (sbyte)0;husband_level = (byte)0;wife_level = (byte)0;husband_prof = (byte)0;wife_prof = (byte)0;husband_name = new LANRAREL.Common.Octets();wife_name = new LANRAREL.Common.Octets();husband_gender = (byte)0;wife_gender = (byte)0;divorce_timeout = (long)0;divorce_sponser = (long)0;husband_first = (sbyte)0;wife_first = (sbyte)0;husband_time = (long)0;wife_time = (long)0;intimacy = (int)0;reserved0 = (int)0;reserved1 = (int)0;reserved2 = (int)0;reserved3 = (int)0;}
        public override object Clone()
        {
            CoupleMember ret = new CoupleMember();
            ret.marry_id = this.marry_id;
            ret.husband = this.husband;
            ret.wife = this.wife;
            ret.remove_eng_timeout = this.remove_eng_timeout;
            ret.remove_eng_sponser = this.remove_eng_sponser;
            ret.wedding_index = this.wedding_index;
            ret.marry_status = this.marry_status;
            ret.husband_level = this.husband_level;
            ret.wife_level = this.wife_level;
            ret.husband_prof = this.husband_prof;
            ret.wife_prof = this.wife_prof;
            // Both names are taken from Octets.Clone rather than copying the references, so the
            // copy does not hold this instance's name objects.
            ret.husband_name = (LANRAREL.Common.Octets)this.husband_name.Clone();
            ret.wife_name = (LANRAREL.Common.Octets)this.wife_name.Clone();
            ret.husband_gender = this.husband_gender;
            ret.wife_gender = this.wife_gender;
            ret.divorce_timeout = this.divorce_timeout;
            ret.divorce_sponser = this.divorce_sponser;
            ret.husband_first = this.husband_first;
            ret.wife_first = this.wife_first;
            ret.husband_time = this.husband_time;
            ret.wife_time = this.wife_time;
            ret.intimacy = this.intimacy;
            ret.reserved0 = this.reserved0;
            ret.reserved1 = this.reserved1;
            ret.reserved2 = this.reserved2;
            ret.reserved3 = this.reserved3;
            return ret;
        }
        /// <summary>
        /// The layout mixes types: longs for ids and timeouts, then wedding_index, marry_status,
        /// the level and prof bytes, the two names, genders, more longs, the sbyte first flags,
        /// times, intimacy and reserved ints; both methods must keep this exact sequence.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(marry_id);
            os.marshal(husband);
            os.marshal(wife);
            os.marshal(remove_eng_timeout);
            os.marshal(remove_eng_sponser);
            os.marshal(wedding_index);
            os.marshal(marry_status);
            os.marshal(husband_level);
            os.marshal(wife_level);
            os.marshal(husband_prof);
            os.marshal(wife_prof);
            // husband_name comes before wife_name; swapping them here but not in unmarshal would
            // put each name on the opposite side.
            os.marshal(husband_name);
            os.marshal(wife_name);
            os.marshal(husband_gender);
            os.marshal(wife_gender);
            // divorce_timeout and divorce_sponser are written after the genders, not beside
            // remove_eng_timeout and remove_eng_sponser, so regrouping similar fields would change
            // the layout.
            os.marshal(divorce_timeout);
            os.marshal(divorce_sponser);
            os.marshal(husband_first);
            os.marshal(wife_first);
            os.marshal(husband_time);
            os.marshal(wife_time);
            os.marshal(intimacy);
            // The four reserved ints are written like real fields, so they are always sent, even
            // when left at zero.
            os.marshal(reserved0);
            os.marshal(reserved1);
            os.marshal(reserved2);
            os.marshal(reserved3);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Values are read by ref straight into the fields; the Octets names are passed without
            // ref and filled in place, which relies on the constructor having created them.
            os.unmarshal(ref this.marry_id);
            os.unmarshal(ref this.husband);
            os.unmarshal(ref this.wife);
            os.unmarshal(ref this.remove_eng_timeout);
            os.unmarshal(ref this.remove_eng_sponser);
            os.unmarshal(ref this.wedding_index);
            // marry_status is signed, unlike the unsigned level and prof bytes that follow; each
            // read uses the overload matching the field's type, so changing a field's type changes
            // which overload runs.
            os.unmarshal(ref this.marry_status);
            os.unmarshal(ref this.husband_level);
            os.unmarshal(ref this.wife_level);
            os.unmarshal(ref this.husband_prof);
            os.unmarshal(ref this.wife_prof);
            os.unmarshal(this.husband_name);
            os.unmarshal(this.wife_name);
            os.unmarshal(ref this.husband_gender);
            os.unmarshal(ref this.wife_gender);
            os.unmarshal(ref this.divorce_timeout);
            os.unmarshal(ref this.divorce_sponser);
            os.unmarshal(ref this.husband_first);
            os.unmarshal(ref this.wife_first);
            os.unmarshal(ref this.husband_time);
            os.unmarshal(ref this.wife_time);
            os.unmarshal(ref this.intimacy);
            os.unmarshal(ref this.reserved0);
            os.unmarshal(ref this.reserved1);
            os.unmarshal(ref this.reserved2);
            os.unmarshal(ref this.reserved3);
            return os;
        }
    }
}
