
/// <summary>
/// A part of a dialog that shows a 3D model through the UI's 3D view port camera; the model shows
/// and hides with it and goes when it closes.
/// </summary>
public class Dlg3DViewPort : DlgChild
{
    protected UEViewPortModel mModel = new UEViewPortModel();

    public void InitViewPort()
    {
        DlgRoot.Instance.Reset3DViewCam();
    }

    public override void OnShow()
    {
        base.OnShow();
        mModel.SetVisible(true);
    }

    public override void OnHide()
    {
        mModel.SetVisible(false);
        base.OnHide();
    }

    public override void Close()
    {
        base.Close();
        mModel.Release();
    }
}
