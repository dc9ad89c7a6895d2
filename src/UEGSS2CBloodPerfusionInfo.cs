/*
 * Carries a chosen skill type and a chosen skill addon as two ints. The type is written and read
 * first.
 */
using LANRAREL.Common;

public class UEGSS2CBloodPerfusionInfo : UEGSCmd
{
    public int choose_skill_type;
    public int choose_skill_addon;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(choose_skill_type);
        os.marshal(choose_skill_addon);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        choose_skill_type = os.unmarshal_int();
        choose_skill_addon = os.unmarshal_int();
    }
}
