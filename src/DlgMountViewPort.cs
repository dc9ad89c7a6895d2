using UnityEngine;

/// <summary>
/// Mount preview: the model that the mount's template names, at the scale and height given. A new
/// mount id replaces the model shown; the same id only shows it again.
/// </summary>
public class DlgMountViewPort : Dlg3DViewPort
{
    public GameObject Parent;

    public void SetMountID(int mountID, float scale, float yOffSet)
    {
        if (mModel.ShowAgain((uint)mountID, Parent, scale, yOffSet))
        {
            return;
        }
        MOUNT_CONFIG conf = UEDataUtil.GetMountConfig((uint)mountID);
        if (conf != null && UEGlobal.GetDataMan() != null)
        {
            mModel.Load(UEGlobal.GetDataMan().GetPathByID(conf.file_model));
        }
    }
}
