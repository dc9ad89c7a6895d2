/*
 * Sends a counted list of int skill addons. The stream holds the count and then each value as an
 * int.
 */
using LANRAREL.Common;

public class UEGSS2CBloodPerfusionInfoAll : UEGSCmd
{
    public int[] skill_addons;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null skill_addons sends a count of zero, and reading that back gives an empty array
        // rather than null.
        os.compact_uint32(skill_addons == null ? 0u : (uint)skill_addons.Length);
        for (int i = 0; skill_addons != null && i < skill_addons.Length; i++)
        {
            os.marshal(skill_addons[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int nskill_addons = (int)os.uncompact_uint32();
        skill_addons = new int[nskill_addons];
        for (int i = 0; i < nskill_addons; i++)
        {
            skill_addons[i] = os.unmarshal_int();
        }
    }
}
