/*
 * Shows a success message with a tween and closes itself once closeTime seconds have passed since
 * the last message. If any dialog named in ExceptDialogs is showing when a message arrives, it
 * closes at once instead.
 */
using UnityEngine;

class DlgCommonSuccess : DlgPanel
{
    public UILabel label;
    public UILabel label_bg;
    public float closeTime;
    private float mPlayTime;

    public string[] ExceptDialogs;

    public void CloseDlgs()
    {
        if (ExceptDialogs != null && ExceptDialogs.Length > 0)
        {
            for (int i = 0; i < ExceptDialogs.Length; i++)
            {
                // Empty names are skipped; the first named dialog found showing closes this panel
                // and ends the search.
                if (string.IsNullOrEmpty(ExceptDialogs[i])) continue;
                DlgPanel panel = UEGlobal.GetUIMan().GetDialog(ExceptDialogs[i]);
                if (panel != null && panel.IsShow())
                {
                    Close();
                    break;
                }
            }
        }
    }
    public void ShowMessage(string mess)
    {
        // The check runs before the text is set, so the labels are still written even after
        // closing.
        CloseDlgs();
        label.text = mess;
        label_bg.text = mess;
        // Each new message restarts the close timer.
        mPlayTime = 0;
        UEUITools.PlayTween(gameObject, -2, true, false);
    }

    protected override void Tick()
    {
        base.Tick();

        mPlayTime += Time.deltaTime;
        // A closeTime of zero or less closes on the first tick.
        if (mPlayTime >= closeTime)
        {
            mPlayTime = 0;
            UEGlobal.GetUIMan().CloseDialog<DlgCommonSuccess>();
        }
    }
}
