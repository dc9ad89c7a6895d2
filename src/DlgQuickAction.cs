using UnityEngine;

/// <summary>
/// The prompt of the quick action on top (a new equipment to wear, a skin unlocked...): the action
/// fills the content node; the OK button does the action, the close button drops it.
/// </summary>
public class DlgQuickAction : DlgPanel
{
    public GameObject _content;
    public DlgButton _okButton;
    public DlgButton _closeButton;

    public override void OnInit()
    {
        base.OnInit();

        if (_okButton != null)
        {
            _okButton.SetOnClickCallback(OnOkButtonClick);
        }
        if (_closeButton != null)
        {
            _closeButton.SetOnClickCallback(OnCloseButtonClick);
        }
    }

    public void Init(UEQuickActionBase action)
    {
        if (action != null && _content != null)
        {
            action.SetContent(_content);
        }
    }

    private void OnOkButtonClick()
    {
        if (UEGlobal.GetQuickActionMan() != null)
        {
            UEGlobal.GetQuickActionMan().FinishCurAction(true);
        }
    }

    private void OnCloseButtonClick()
    {
        if (UEGlobal.GetQuickActionMan() != null)
        {
            UEGlobal.GetQuickActionMan().FinishCurAction(false);
        }
    }
}
