using System.Collections.Generic;

/// <summary>
/// Hands the notices to DlgTipMan one at a time, each shown NOTIFY_INTERVAL ms before the next; a
/// notice shown immediately goes before the waiting ones at once. The same notice is not queued
/// twice in a row.
/// </summary>
public class UETipMan
{
    public const uint NOTIFY_INTERVAL = 1000;

    private struct Notify
    {
        public string msg;
        public DlgTipMan.MessageType type;
    }

    private static UETipMan msInstance = null;

    private Queue<Notify> mWaiting = new Queue<Notify>();
    private string mLastMsg = null;
    private uint mWaitTime = 0;

    public static UETipMan Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UETipMan();
            }
            return msInstance;
        }
    }

    public void ShowNotify(string msg, DlgTipMan.MessageType type, bool showImmediately)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }

        Notify notify = new Notify();
        notify.msg = msg;
        notify.type = type;

        if (showImmediately || mWaitTime == 0)
        {
            Show(notify);
            return;
        }

        if (msg != mLastMsg)
        {
            mWaiting.Enqueue(notify);
            mLastMsg = msg;
        }
    }

    public void Tick(uint deltime)
    {
        if (mWaitTime > 0)
        {
            mWaitTime = deltime >= mWaitTime ? 0 : mWaitTime - deltime;
        }

        if (mWaitTime == 0 && mWaiting.Count > 0)
        {
            Show(mWaiting.Dequeue());
        }
    }

    private void Show(Notify notify)
    {
        mLastMsg = notify.msg;
        mWaitTime = NOTIFY_INTERVAL;

        UIManager uiMan = UIManager.Instance;
        DlgTipMan dlg = uiMan != null ? uiMan.OpenDialog<DlgTipMan>(false) : null;
        if (dlg != null)
        {
            dlg.ShowMessage(notify.msg, notify.type);
        }
    }
}
