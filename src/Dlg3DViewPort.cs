using UnityEngine;

/// <summary>
/// A part of a dialog that shows a 3D model through the UI's 3D view port camera.
/// </summary>
public class Dlg3DViewPort : DlgChild
{
    public void InitViewPort()
    {
        DlgRoot.Instance.Reset3DViewCam();
    }
}
