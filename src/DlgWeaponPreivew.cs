public class DlgWeaponPreivew : Dlg3DViewPort
{
    public void RefreshUIByWeapon(uint weaponID, int effectLv)
    {
    }
}
