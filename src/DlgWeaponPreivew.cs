using UnityEngine;
using BelraVex;

/// <summary>
/// Weapon preview: the model that the weapon's template names for the host's gender (its right
/// hand one, else its left), and the name of the effect level for the host's profession. A new
/// weapon id replaces the model shown; the same id only shows it again.
/// </summary>
public class DlgWeaponPreivew : Dlg3DViewPort
{
    public GameObject Parent;
    public UILabel _effectLabel;

    private uint mWeaponID;
    private UEActorEntity mEntity;

    public void RefreshUIByWeapon(uint weaponID, int effectLv)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (_effectLabel != null)
        {
            UEWeaponEnhanceConf.WeaponEnhanceSetting setting = host == null ? null : UEGlobal.GetWeaponEnhanceSetting(host.Profession, effectLv);
            UEWeaponEnhanceConf.SingleWeaponEhance enhance = setting == null ? null : (setting.RightWeapon ?? setting.LeftWeapon);
            _effectLabel.text = enhance == null ? string.Empty : enhance.uiShowName;
        }

        if (mEntity != null && mWeaponID == weaponID)
        {
            mEntity.Visible = true;
            PlaceModel();
            return;
        }
        mWeaponID = weaponID;
        ReleaseModel();

        EQUIPMENT_ESSENCE conf = UEDataUtil.GetEquipEssence(weaponID);
        if (conf == null || UEGlobal.GetDataMan() == null || BelraVexRoot.Scene == null)
        {
            return;
        }
        bool female = host != null && host.Gender != 0;
        string path = UEGlobal.GetDataMan().GetPathByID(female ? conf.file_model_female : conf.file_model_male);
        if (string.IsNullOrEmpty(path))
        {
            path = UEGlobal.GetDataMan().GetPathByID(female ? conf.file_model_female_l : conf.file_model_male_l);
        }
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        mEntity = BelraVexRoot.Scene.AddActor(path);
        mEntity.OnLoadResource = OnModelLoaded;
        mEntity.Load();
    }

    private void OnModelLoaded(UEEntityMessageParam param)
    {
        if (param.LoadType == UEMODEL_TYPE.ENTITY && param.IsAllLoaded)
        {
            PlaceModel();
        }
    }

    private void PlaceModel()
    {
        if (mEntity == null)
        {
            return;
        }
        if (Parent != null)
        {
            mEntity.Parent = Parent.transform;
        }
        mEntity.LocalPosition = Vector3.zero;
    }

    private void ReleaseModel()
    {
        if (mEntity != null && BelraVexRoot.Scene != null)
        {
            BelraVexRoot.Scene.DelEntity(mEntity);
        }
        mEntity = null;
    }

    public override void OnShow()
    {
        base.OnShow();
        if (mEntity != null)
        {
            mEntity.Visible = true;
        }
    }

    public override void OnHide()
    {
        if (mEntity != null)
        {
            mEntity.Visible = false;
        }
        base.OnHide();
    }

    public override void Close()
    {
        base.Close();
        ReleaseModel();
    }
}
