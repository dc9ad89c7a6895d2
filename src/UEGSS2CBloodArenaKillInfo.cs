/*
 * Wraps one victim role ID in a nested Victimplayer, so the body is exactly one long.
 */
using LANRAREL.Common;

public class UEGSS2CBloodArenaKillInfo : UEGSCmd
{
    public class Victimplayer
    {
        public long roleid;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(roleid);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            roleid = os.unmarshal_long();
        }
    }

    public UEGSS2CBloodArenaKillInfo.Victimplayer victimplayer;

    /// <summary>
    /// A null victimplayer is written as a default instance, so one long, which is zero, still goes
    /// out.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        (victimplayer != null ? victimplayer : new UEGSS2CBloodArenaKillInfo.Victimplayer()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // Always allocates a new Victimplayer before reading, so the field is non-null afterwards.
        victimplayer = new UEGSS2CBloodArenaKillInfo.Victimplayer();
        victimplayer.UnMarshal(os);
    }
}
