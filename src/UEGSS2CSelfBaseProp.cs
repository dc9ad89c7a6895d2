/*
 * Sends a HostBaseProp as six values read back as ints in a fixed order. Then it sends a
 * compact_uint32 count of SpecialBaseProp entries, each written as dmg, def and max_hp.
 * UnMarshalBody always creates a new host_prop and new entries and reads in the same order. Adding
 * a field means changing both methods at the same position.
 */
using LANRAREL.Common;

public class UEGSS2CSelfBaseProp : UEGSCmd
{
    public UEHostDef.HostBaseProp host_prop;
    public UEHostDef.SpecialBaseProp[] special_props;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null host_prop is replaced on the message itself before writing. Its default values go
        // out, and the field stays non-null afterwards.
        if (host_prop == null) host_prop = new UEHostDef.HostBaseProp();
        os.marshal(host_prop.max_hp);
        os.marshal(host_prop.def);
        os.marshal(host_prop.dmg_low_high);
        os.marshal(host_prop.dmg_high);
        os.marshal(host_prop.hit);
        os.marshal(host_prop.evade);
        // A null special_props array is sent as count 0 and reads back as an empty array.
        os.compact_uint32(special_props == null ? 0u : (uint)special_props.Length);
        for (int i = 0; special_props != null && i < special_props.Length; i++)
        {
            // Null entries are also filled in place in the array, which keeps the entries written
            // equal to the count prefix.
            if (special_props[i] == null) special_props[i] = new UEHostDef.SpecialBaseProp();
            os.marshal(special_props[i].dmg);
            os.marshal(special_props[i].def);
            os.marshal(special_props[i].max_hp);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        host_prop = new UEHostDef.HostBaseProp();
        host_prop.max_hp = os.unmarshal_int();
        host_prop.def = os.unmarshal_int();
        host_prop.dmg_low_high = os.unmarshal_int();
        host_prop.dmg_high = os.unmarshal_int();
        host_prop.hit = os.unmarshal_int();
        host_prop.evade = os.unmarshal_int();
        // A count above int.MaxValue turns negative after the cast, and the allocation on the next
        // line then throws.
        int nspecial_props = (int)os.uncompact_uint32();
        special_props = new UEHostDef.SpecialBaseProp[nspecial_props];
        for (int i = 0; i < nspecial_props; i++)
        {
            special_props[i] = new UEHostDef.SpecialBaseProp();
            special_props[i].dmg = os.unmarshal_int();
            special_props[i].def = os.unmarshal_int();
            special_props[i].max_hp = os.unmarshal_int();
        }
    }
}
