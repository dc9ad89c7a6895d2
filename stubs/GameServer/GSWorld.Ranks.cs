// Stands in for the game server's world: the role's fight power by part, as the rankings count it,
// told on entering and whenever it changes.
public partial class GSWorld
{
    private int mPowerSent = -1;

    private void SendFightValue()
    {
        if (mLink.Templates.Power(mRole) == mPowerSent)
        {
            return;
        }
        mPowerSent = mLink.Templates.Power(mRole);
        UEGSS2CPlayerFightValue power = Make<UEGSS2CPlayerFightValue>();
        power.equip_power = mLink.Templates.EquipPower(mRole);
        power.mount_power = mLink.Templates.MountPower(mRole);
        power.horcrux_power = mLink.Templates.HorcruxPower(mRole);
        Send(power);
    }
}
