using UnityEngine;

/// <summary>
/// The loading screen over everything while a world loads. Its background texture is loaded ahead,
/// before the game loads the rest. It can be closed after a delay, which a new loading cancels.
/// </summary>
public class DlgLoading : DlgPanel
{
    public const string LOADING_TEXTURE_PATH = "Interface&Atlas&Textures&Texture_BG&Loading_Bg";

    public UITexture _bgTexture;

    private static Texture msLoadingTexture = null;

    private float mCloseDelay = -1f;

    public static void PreloadLoadTexture()
    {
        if (msLoadingTexture == null && BelraVex.BelraVexRoot.ResMgr != null && BelraVex.BelraVexRoot.ResMgr.HasAsset(LOADING_TEXTURE_PATH))
        {
            UEGlobal.GetUIAsset(LOADING_TEXTURE_PATH, OnLoadingTextureLoaded);
        }
    }

    private static void OnLoadingTextureLoaded(string path, object asset)
    {
        msLoadingTexture = asset as Texture;
    }

    public override void OnShow()
    {
        base.OnShow();

        if (_bgTexture != null && msLoadingTexture != null)
        {
            _bgTexture.mainTexture = msLoadingTexture;
        }
    }

    public void DelayClose(float seconds)
    {
        mCloseDelay = Mathf.Max(0f, seconds);
    }

    public void ResetDelayClose()
    {
        mCloseDelay = -1f;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mCloseDelay >= 0f)
        {
            mCloseDelay -= Time.deltaTime;
            if (mCloseDelay < 0f)
            {
                Close();
            }
        }
    }
}
