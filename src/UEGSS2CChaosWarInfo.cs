/*
 * Wraps one victim role ID in a nested VictimInfo, so the body is a single long.
 */
using LANRAREL.Common;

public class UEGSS2CChaosWarInfo : UEGSCmd
{
    public class VictimInfo
    {
        public long roleId;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(roleId);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            roleId = os.unmarshal_long();
        }
    }

    public UEGSS2CChaosWarInfo.VictimInfo victimInfo;

    /// <summary>
    /// A null victimInfo is written as a default instance, so exactly one long, which is zero, is
    /// still sent.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        (victimInfo != null ? victimInfo : new UEGSS2CChaosWarInfo.VictimInfo()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // A fresh VictimInfo is made before reading, so the field is never null after
        // UnMarshalBody.
        victimInfo = new UEGSS2CChaosWarInfo.VictimInfo();
        victimInfo.UnMarshal(os);
    }
}
