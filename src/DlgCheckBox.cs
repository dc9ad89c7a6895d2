using UnityEngine;

/// <summary>
/// A button that keeps a checked state: a click turns it over. Its child named Checked shows
/// while it is checked.
/// </summary>
public class DlgCheckBox : DlgButton
{
    public delegate void DelegateCheckBox(bool isChecked);

    public const string CHECKED_NAME = "Checked";

    private bool mIsChecked = false;
    private DelegateCheckBox mOnCheck;

    public bool IsChecked()
    {
        return mIsChecked;
    }

    public void SetChecked(bool isChecked)
    {
        SetChecked(isChecked, true);
    }

    // notify: the check callback is told of the new state.
    public void SetChecked(bool isChecked, bool notify)
    {
        mIsChecked = isChecked;

        Transform mark = transform.Find(CHECKED_NAME);
        if (mark != null)
        {
            mark.gameObject.SetActive(isChecked);
        }

        if (notify && mOnCheck != null)
        {
            mOnCheck(isChecked);
        }
    }

    public void SetOnCheckCallback(DelegateCheckBox callback)
    {
        mOnCheck = callback;
    }

    protected override void OnClick()
    {
        if (!IsEnable())
        {
            return;
        }

        SetChecked(!mIsChecked, true);
        base.OnClick();
    }
}
