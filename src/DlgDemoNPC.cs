using UnityEngine;
using BelraVex;

/// <summary>
/// Servant preview: the model of the shape that the servant's template names, at the scale and
/// height given. A new servant id replaces the model shown; the same id only shows it again.
/// </summary>
public class DlgDemoNPC : Dlg3DViewPort
{
    public GameObject Parent;

    private int mServantID;
    private float mScale = 1.0f;
    private float mYOffSet;
    private UEActorEntity mEntity;

    public void SetServantId(int servantID, float scale, float yOffSet)
    {
        mScale = scale;
        mYOffSet = yOffSet;
        if (mEntity != null && mServantID == servantID)
        {
            mEntity.Visible = true;
            PlaceModel();
            return;
        }
        mServantID = servantID;
        ReleaseModel();

        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null || BelraVexRoot.Scene == null)
        {
            return;
        }
        DATA_TYPE type;
        SERVANT_CONFIG conf = dataMan.GetData((uint)servantID, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_CONFIG;
        SERVANT_SHAPE_CONFIG shape = conf == null ? null : dataMan.GetData(conf.shape_id, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_SHAPE_CONFIG;
        if (shape == null)
        {
            return;
        }
        string path = dataMan.GetPathByID(shape.model_path);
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
