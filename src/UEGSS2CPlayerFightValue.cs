/*
 * Reports eleven separate int power values; both methods move them in declaration order, from
 * equip_power through common_cultivate_power.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerFightValue : UEGSCmd
{
    /// <summary>
    /// No total field is in the body; each component travels on its own.
    /// </summary>
    public int equip_power;
    public int servant_power;
    public int gem_power;
    /// <summary>
    /// skill_power_for_helper sits between gem_power and wing_power, apart from skill_power, so
    /// moving or merging either one changes the layout for every later field.
    /// </summary>
    public int skill_power_for_helper;
    public int wing_power;
    public int mount_power;
    public int self_power;
    public int skill_power;
    public int horcrux_power;
    public int military_power;
    public int common_cultivate_power;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(equip_power);
        os.marshal(servant_power);
        os.marshal(gem_power);
        os.marshal(skill_power_for_helper);
        os.marshal(wing_power);
        os.marshal(mount_power);
        os.marshal(self_power);
        os.marshal(skill_power);
        os.marshal(horcrux_power);
        os.marshal(military_power);
        os.marshal(common_cultivate_power);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        equip_power = os.unmarshal_int();
        servant_power = os.unmarshal_int();
        gem_power = os.unmarshal_int();
        skill_power_for_helper = os.unmarshal_int();
        wing_power = os.unmarshal_int();
        mount_power = os.unmarshal_int();
        self_power = os.unmarshal_int();
        skill_power = os.unmarshal_int();
        horcrux_power = os.unmarshal_int();
        military_power = os.unmarshal_int();
        common_cultivate_power = os.unmarshal_int();
    }
}
