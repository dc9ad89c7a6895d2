public class DlgHorcrux : DlgPanel
{
    public void ActiveWeaponRe(uint oldHorcruxId, uint horcruxId)
    {
    }

    public void HorcruxBreakRe(int horcruxId, bool bSuccessful)
    {
    }

    public void HorcruxUpgradeRe(int horcruxId, int slot)
    {
    }

    public void UnlockHorcrux(int horcruxId)
    {
    }
}
