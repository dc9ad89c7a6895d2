using UnityEngine;

/// <summary>
/// The message box: a title, a text and one button (OK) or two (OK and cancel, yes and no). A click
/// closes the box and tells its callback which button it was, with the box's three infos.
/// </summary>
public class DlgMsgBox : DlgPanel
{
    public enum MB_STYLE
    {
        OK,
        OK_CANCEL,
        YES_NO,
        MBS_2_BUTTON,
    }

    // Yes is OK and no is cancel.
    public enum MB_BUTTON
    {
        OK,
        CANCEL,
    }

    public enum Mode
    {
    }

    public delegate void DelegateMsgBox(MB_BUTTON whichBtn, object info1, object info2, object info3);

    public UILabel _titleLabel;
    public UILabel _textLabel;
    public DlgButton _okButton;
    public DlgButton _cancelButton;

    private DelegateMsgBox mCallback;
    private object mInfo1;
    private object mInfo2;
    private object mInfo3;
    private bool mButtonsSwapped = false;

    public override void OnInit()
    {
        base.OnInit();

        if (_okButton != null)
        {
            _okButton.SetOnClickCallback(OnOkButtonClick);
        }

        if (_cancelButton != null)
        {
            _cancelButton.SetOnClickCallback(OnCancelButtonClick);
        }
    }

    public void SetInfo(MB_STYLE style, string text, string title, DelegateMsgBox callback, object info1, object info2, object info3, bool btnPosChange)
    {
        mCallback = callback;
        mInfo1 = info1;
        mInfo2 = info2;
        mInfo3 = info3;

        if (_titleLabel != null)
        {
            _titleLabel.text = title;
        }

        if (_textLabel != null)
        {
            _textLabel.text = text;
        }

        if (_cancelButton != null)
        {
            _cancelButton.Show(style != MB_STYLE.OK);
        }

        // The two buttons change places when asked, and change back for the next box.
        if (_okButton != null && _cancelButton != null && mButtonsSwapped != btnPosChange)
        {
            Vector3 pos = _okButton.transform.localPosition;
            _okButton.transform.localPosition = _cancelButton.transform.localPosition;
            _cancelButton.transform.localPosition = pos;
            mButtonsSwapped = btnPosChange;
        }
    }

    private void OnOkButtonClick()
    {
        OnButtonClick(MB_BUTTON.OK);
    }

    private void OnCancelButtonClick()
    {
        OnButtonClick(MB_BUTTON.CANCEL);
    }

    private void OnButtonClick(MB_BUTTON button)
    {
        DelegateMsgBox callback = mCallback;
        mCallback = null;
        Close();

        if (callback != null)
        {
            callback(button, mInfo1, mInfo2, mInfo3);
        }
    }
}
