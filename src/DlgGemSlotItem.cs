using UnityEngine;

/// <summary>
/// One gem socket of an equipment: the gem in it (none for id 0), a mark while a gem may be
/// inlaid into it, and a button that takes its gem out through the handler that the gem dialog gives.
/// </summary>
public class DlgGemSlotItem : DlgScrollCell
{
    public UISprite _gemIcon;
    public GameObject _inlayFlag;
    public DlgButton _unlayButton;

    public UEIvtrItem IvtrItem;

    private int mSlot = -1;
    private System.Action<int> mUnlayHandler;

    public override void OnInit()
    {
        base.OnInit();

        if (_unlayButton != null)
        {
            _unlayButton.SetOnClickCallback(OnUnlayClick);
        }
    }

    public void Init(int slot)
    {
        mSlot = slot;
    }

    public void SetGemId(uint gemId)
    {
        IvtrItem = gemId > 0 ? UEIvtrItem.CreateItem(gemId, 0, 1) : null;

        if (_gemIcon != null)
        {
            _gemIcon.gameObject.SetActive(IvtrItem != null);
            if (IvtrItem != null)
            {
                UEUITools.SetSpriteName(_gemIcon, IvtrItem.GetIconName());
            }
        }

        if (_unlayButton != null)
        {
            _unlayButton.Show(IvtrItem != null);
        }
    }

    public void SetInlayFlag(bool show)
    {
        if (_inlayFlag != null)
        {
            _inlayFlag.SetActive(show);
        }
    }

    public void SetUnlayClickHandler(System.Action<int> unlayHandler)
    {
        mUnlayHandler = unlayHandler;
    }

    private void OnUnlayClick()
    {
        if (IvtrItem != null && mUnlayHandler != null)
        {
            mUnlayHandler(mSlot);
        }
    }
}
