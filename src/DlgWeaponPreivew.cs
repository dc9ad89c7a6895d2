using UnityEngine;

/// <summary>
/// Weapon preview: the model that the weapon's template names for the host's gender (its right
/// hand one, else its left), and the name of the effect level for the host's profession. A new
/// weapon id replaces the model shown; the same id only shows it again.
/// </summary>
public class DlgWeaponPreivew : Dlg3DViewPort
{
    public GameObject Parent;
    public UILabel _effectLabel;

    public void RefreshUIByWeapon(uint weaponID, int effectLv)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (_effectLabel != null)
        {
            UEWeaponEnhanceConf.WeaponEnhanceSetting setting = host == null ? null : UEGlobal.GetWeaponEnhanceSetting(host.Profession, effectLv);
            UEWeaponEnhanceConf.SingleWeaponEhance enhance = setting == null ? null : (setting.RightWeapon != null ? setting.RightWeapon : setting.LeftWeapon);
            _effectLabel.text = enhance == null ? string.Empty : enhance.uiShowName;
        }

        EQUIPMENT_ESSENCE conf = UEDataUtil.GetEquipEssence(weaponID);
        if (mModel.ShowAgain(weaponID, Parent, 1.0f, 0) || conf == null || UEGlobal.GetDataMan() == null)
        {
            return;
        }
        bool female = host != null && host.Gender != 0;
        string path = UEGlobal.GetDataMan().GetPathByID(female ? conf.file_model_female : conf.file_model_male);
        if (string.IsNullOrEmpty(path))
        {
            path = UEGlobal.GetDataMan().GetPathByID(female ? conf.file_model_female_l : conf.file_model_male_l);
        }
        mModel.Load(path);
    }
}
