using UnityEngine;
using BelraVex;

/// <summary>
/// The model that a view port shows for one template id: loaded from its path, placed under the
/// view port's parent at the scale and height given once loaded, hidden and shown with the view
/// port, and deleted when another id replaces it or the view port closes.
/// </summary>
public class UEViewPortModel
{
    private UEActorEntity mEntity;
    private uint mID;
    private GameObject mParent;
    private float mScale = 1.0f;
    private float mYOffSet;

    // True when the model of this id is loaded already: it is only shown again, placed anew.
    public bool ShowAgain(uint id, GameObject parent, float scale, float yOffSet)
    {
        mParent = parent;
        mScale = scale;
        mYOffSet = yOffSet;
        if (mEntity != null && mID == id)
        {
            mEntity.Visible = true;
            Place();
            return true;
        }
        mID = id;
        Release();
        return false;
    }

    public void Load(string path)
    {
        if (string.IsNullOrEmpty(path) || BelraVexRoot.Scene == null)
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
            Place();
        }
    }

    private void Place()
    {
        if (mEntity == null)
        {
            return;
        }
        if (mParent != null)
        {
            mEntity.Parent = mParent.transform;
        }
        mEntity.Scale = new Vector3(mScale, mScale, mScale);
        mEntity.LocalPosition = new Vector3(0, mYOffSet, 0);
    }

    public void SetVisible(bool visible)
    {
        if (mEntity != null)
        {
            mEntity.Visible = visible;
        }
    }

    public void Release()
    {
        if (mEntity != null && BelraVexRoot.Scene != null)
        {
            BelraVexRoot.Scene.DelEntity(mEntity);
        }
        mEntity = null;
    }
}
