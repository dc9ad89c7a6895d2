/*
 * Carries a result int and a reward_level int, written and read in that order with nothing between
 * them.
 */
using LANRAREL.Common;

public class UEGSS2CGainCampRewardItemRe : UEGSCmd
{
    public int result;
    public int reward_level;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(reward_level);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        reward_level = os.unmarshal_int();
    }
}
