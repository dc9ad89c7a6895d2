using UnityEngine;

/// <summary>
/// Servant preview: the model of the shape that the servant's template names, at the scale and
/// height given. A new servant id replaces the model shown; the same id only shows it again.
/// </summary>
public class DlgDemoNPC : Dlg3DViewPort
{
    public GameObject Parent;

    public void SetServantId(int servantID, float scale, float yOffSet)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (mModel.ShowAgain((uint)servantID, Parent, scale, yOffSet) || dataMan == null)
        {
            return;
        }
        DATA_TYPE type;
        SERVANT_CONFIG conf = dataMan.GetData((uint)servantID, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_CONFIG;
        SERVANT_SHAPE_CONFIG shape = conf == null ? null : dataMan.GetData(conf.shape_id, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_SHAPE_CONFIG;
        if (shape != null)
        {
            mModel.Load(dataMan.GetPathByID(shape.model_path));
        }
    }
}
