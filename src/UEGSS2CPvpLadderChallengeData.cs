using LANRAREL.Common;

/// <summary>
/// Sends three ints in order: challenge_avaible, charge_count and challenge_count. Reading takes
/// them back in the same order. Because all three are ints, swapping two of them would raise no
/// error but would silently swap the values.
/// </summary>
public class UEGSS2CPvpLadderChallengeData : UEGSCmd
{
    public int challenge_avaible;
    public int charge_count;
    public int challenge_count;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(challenge_avaible);
        os.marshal(charge_count);
        os.marshal(challenge_count);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        challenge_avaible = os.unmarshal_int();
        charge_count = os.unmarshal_int();
        challenge_count = os.unmarshal_int();
    }
}
