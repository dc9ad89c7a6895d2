using UnityEngine;
using BelraVex;

/// <summary>
/// Mount preview: the model that the mount's template names, at the scale and height given. A new
/// mount id replaces the model shown; the same id only shows it again.
/// </summary>
public class DlgMountViewPort : Dlg3DViewPort
{
    public GameObject Parent;

    private int mMountID;
    private float mScale = 1.0f;
    private float mYOffSet;
    private UEActorEntity mEntity;

    public void SetMountID(int mountID, float scale, float yOffSet)
    {
        mScale = scale;
        mYOffSet = yOffSet;
        if (mEntity != null && mMountID == mountID)
        {
            mEntity.Visible = true;
            PlaceModel();
            return;
        }
        mMountID = mountID;
        ReleaseModel();

        MOUNT_CONFIG conf = UEDataUtil.GetMountConfig((uint)mountID);
        if (conf == null || UEGlobal.GetDataMan() == null || BelraVexRoot.Scene == null)
        {
            return;
        }
        string path = UEGlobal.GetDataMan().GetPathByID(conf.file_model);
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
        mEntity.Scale = new Vector3(mScale, mScale, mScale);
        mEntity.LocalPosition = new Vector3(0, mYOffSet, 0);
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
