/*
 * Lets the player pick a 2.5D or 3D camera view from two tabs, each illustrated by a texture that
 * is loaded asynchronously on init and released on close. Picking tab 0 turns 2D mode on and any
 * other tab turns it off, then the panel closes. If there is no game camera controller, a pick
 * does nothing and the panel stays open.
 */
using UnityEngine;
using LANRAREL;

public class DlgGuidChangeView : DlgPanel
{
    public static string LOGIN_TEXTURE_PATH_2_5D = "Interface&Atlas&Textures&Texture_Guid&guid_viewchange_pic25D";
    public static string LOGIN_TEXTURE_PATH_3D = "Interface&Atlas&Textures&Texture_Guid&guid_viewchange_pic3D";
    public DlgSimpleTabView _Tab;
    public UITexture Pic2_5;
    public UITexture Pic3;

    public override void OnInit()
    {
        base.OnInit();

        _Tab.Init(SelectCell);
        UEGameCamCtrl cam_ctrl = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame();
        _Tab.UpdateView(-1);

        // A texture is requested only when the widget exists and has no texture yet.
        if (null != Pic2_5 && null == Pic2_5.mainTexture)
        {
            UEGlobal.GetUIAsset(LOGIN_TEXTURE_PATH_2_5D, OnTextureLoaded2_5D);
        }

        if (null != Pic3 && null == Pic3.mainTexture)
        {
            UEGlobal.GetUIAsset(LOGIN_TEXTURE_PATH_3D, OnTextureLoaded3D);
        }
    }

    void OnTextureLoaded2_5D(string str, object obj)
    {
        // A null result is ignored; a result that is not a Texture is assigned as null by the as
        // cast.
        if (obj == null)
            return;

        if (null != Pic2_5)
        {
            Pic2_5.mainTexture = obj as Texture;
        }
    }

    void OnTextureLoaded3D(string str, object obj)
    {
        if (obj == null)
            return;

        if (null != Pic3)
        {
            Pic3.mainTexture = obj as Texture;
        }
    }

    void SelectCell(DlgGridCell cell, int index)
    {
        UEGameCamCtrl cam_ctrl = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame();
        if (cam_ctrl != null)
        {
            if (index == 0)
            {
                cam_ctrl.Set2DMode(true);
                Close();
            }
            else
            {
                cam_ctrl.Set2DMode(false);
                Close();
            }
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // The texture is cleared first, then released with the same path and callback that were
        // used to load it.
        if (null != Pic2_5)
        {
            Pic2_5.mainTexture = null;
            UEUITools.ReleaseAsset(LOGIN_TEXTURE_PATH_2_5D, OnTextureLoaded2_5D, true);
        }

        if (null != Pic3)
        {
            Pic3.mainTexture = null;
            UEUITools.ReleaseAsset(LOGIN_TEXTURE_PATH_3D, OnTextureLoaded3D, true);
        }
    }
}
