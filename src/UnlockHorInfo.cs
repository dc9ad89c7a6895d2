/// <summary>
/// A horcrux the host has unlocked: its stage, stars and break progress as the server sends them.
/// </summary>
public class UnlockHorInfo
{
    public int HorcruxId;
    public int HorcruxStage;
    public int HorcruxStars;
    public int breakPro;

    public UEHostHorcrux.HorcruxStageType GetStageType()
    {
        HORCRUX_CONFIG conf = UEHostHorcrux.GetHorcruxConfig((uint)HorcruxId);
        if (conf != null && conf.maxStage > 0 && HorcruxStage >= conf.maxStage)
            return UEHostHorcrux.HorcruxStageType.Max;
        return HorcruxStage <= 0 ? UEHostHorcrux.HorcruxStageType.Unlocked : UEHostHorcrux.HorcruxStageType.Growing;
    }
}
