/*
 * Sends a player id with that player's achievementPoint value, the long first and then the int,
 * read back in matching order.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerAchievementPoint : UEGSCmd
{
    public long playerID;
    public int achievementPoint;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerID);
        os.marshal(achievementPoint);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerID = os.unmarshal_long();
        achievementPoint = os.unmarshal_int();
    }
}
