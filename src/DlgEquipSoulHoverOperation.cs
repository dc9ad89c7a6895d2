/// <summary>
/// The buttons under the hover of an equipment soul in the pack: preview all the props it may
/// roll, or take it to inlaying, reinforcing or decomposing.
/// </summary>
public class DlgEquipSoulHoverOperation : DlgChild
{
    public DlgButton _previewBtn;
    public DlgButton _inlayBtn;
    public DlgButton _reinforceBtn;
    public DlgButton _decomposeBtn;

    private UEIvtrEquipSoul mSoul;
    /// <summary>
    /// -1 means the soul is not in the pack; Init sets this index together with mSoul.
    /// </summary>
    private int mPackIndex = -1;

    public override void OnInit()
    {
        base.OnInit();

        if (_previewBtn != null)
        {
            _previewBtn.SetOnClickCallback(OnPreviewClick);
        }
        if (_inlayBtn != null)
        {
            _inlayBtn.SetOnClickCallback(OnInlayClick);
        }
        if (_reinforceBtn != null)
        {
            _reinforceBtn.SetOnClickCallback(OnReinforceClick);
        }
        if (_decomposeBtn != null)
        {
            _decomposeBtn.SetOnClickCallback(OnDecomposeClick);
        }
    }

    public void Init(UEIvtrEquipSoul soul, int packIndex)
    {
        mSoul = soul;
        mPackIndex = packIndex;
        // Inlay, reinforce and decompose need a soul at a pack index of 0 or more. Init never
        // touches the preview button's enabled state.
        bool inPack = mSoul != null && mPackIndex >= 0;
        if (_inlayBtn != null)
        {
            _inlayBtn.SetEnable(inPack);
        }
        if (_reinforceBtn != null)
        {
            _reinforceBtn.SetEnable(inPack);
        }
        if (_decomposeBtn != null)
        {
            _decomposeBtn.SetEnable(inPack);
        }
    }

    private void OnPreviewClick()
    {
        // Preview keeps the hover open and asks it to show its preview; nothing happens when the
        // hover is not open.
        DlgEquipSoulHover hover = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulHover>();
        if (hover != null)
        {
            hover.ShowPreview();
        }
    }

    private void OnInlayClick()
    {
        // Each work button closes the hover first, then opens its dialog without passing it the
        // soul or the index.
        CloseHover();
        UEGlobal.GetUIMan().OpenDialog<DlgEquipSoulInlay>(false);
    }

    private void OnReinforceClick()
    {
        CloseHover();
        UEGlobal.GetUIMan().OpenDialog<DlgEquipSoulReinforce>(false);
    }

    private void OnDecomposeClick()
    {
        CloseHover();
        UEGlobal.GetUIMan().OpenDialog<DlgEquipSoulDecompose>(false);
    }

    private void CloseHover()
    {
        UEGlobal.GetUIMan().CloseDialog<DlgEquipSoulHover>();
    }
}
