/*
 * Captures the main camera to a screenshot file, loads that file into a new texture and shows it.
 * The texture is destroyed on close or before the next capture replaces it.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Sharing a picture: the scene as the main camera sees it, taken into the screenshot folder and
/// shown.
/// </summary>
public class DlgSharePictures : DlgPanel
{
    public UITexture _pictureTexture;

    private Texture2D mPicture = null;

    public void CaptureMainCamera()
    {
        // Without the root, its camera wrapper or the Unity camera, there is nothing to capture.
        if (BelraVex.BelraVexRoot.Root == null || BelraVex.BelraVexRoot.UECamera == null || BelraVex.BelraVexRoot.UECamera.Camera == null)
        {
            return;
        }

        UEUITools.CaptureScreenByWay(UEConfig.ScreenShotType.SST_MAINCAMERA);
        string path;
        if (!UEUITools.GetScreenShotPathByWay(UEConfig.ScreenShotType.SST_MAINCAMERA, out path))
        {
            return;
        }

        ReleasePicture();
        // LoadImage replaces the 2x2 size with the decoded image's size.
        mPicture = new Texture2D(2, 2);
        if (!mPicture.LoadImage(File.ReadAllBytes(path)))
        {
            ReleasePicture();
            return;
        }
        if (_pictureTexture != null)
        {
            _pictureTexture.mainTexture = mPicture;
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        ReleasePicture();
    }

    private void ReleasePicture()
    {
        if (mPicture != null)
        {
            // The texture is detached first so the UI is not left pointing at a destroyed object.
            if (_pictureTexture != null && _pictureTexture.mainTexture == mPicture)
            {
                _pictureTexture.mainTexture = null;
            }
            Destroy(mPicture);
            mPicture = null;
        }
    }
}
