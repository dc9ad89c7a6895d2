// Stands in for the game server's world: the role's fight power by part, as the rankings count it.
public partial class GSWorld
{
    private void SendFightValue()
    {
        UEGSS2CPlayerFightValue power = Make<UEGSS2CPlayerFightValue>();
        power.equip_power = mLink.Templates.EquipPower(mRole);
        power.mount_power = mLink.Templates.MountPower(mRole);
        Send(power);
    }
}
