using System.Collections.Generic;

/// <summary>
/// Shows the message boxes one at a time: a box asked for while another is open waits its turn and
/// opens on the first tick after that one closes. A box shown immediately takes the place of the
/// open one, which goes back to the head of the queue.
/// </summary>
public class UEMsgBoxMan
{
    private class MsgBoxInfo
    {
        public DlgMsgBox.MB_STYLE style;
        public string text;
        public string title;
        public DlgMsgBox.DelegateMsgBox callback;
        public object info1;
        public object info2;
        public object info3;
        public bool btnPosChange;
        public bool isTopest;
        public UIManager uiMan;
    }

    private static UEMsgBoxMan msInstance = null;

    private LinkedList<MsgBoxInfo> mWaiting = new LinkedList<MsgBoxInfo>();
    private MsgBoxInfo mShown = null;

    public static UEMsgBoxMan Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UEMsgBoxMan();
            }
            return msInstance;
        }
    }

    public void PopupMsgBox(DlgMsgBox.MB_STYLE type, string text, string tittle, DlgMsgBox.DelegateMsgBox msgBoxCallBack, object info1, object info2, object info3, bool btnPosChange, bool isTopest, bool showImmediately)
    {
        MsgBoxInfo info = new MsgBoxInfo();
        info.style = type;
        info.text = text;
        info.title = tittle;
        info.callback = msgBoxCallBack;
        info.info1 = info1;
        info.info2 = info2;
        info.info3 = info3;
        info.btnPosChange = btnPosChange;
        info.isTopest = isTopest;
        info.uiMan = UIManager.Instance;

        if (showImmediately || GetShownBox() == null)
        {
            if (mShown != null && GetShownBox() != null)
            {
                mWaiting.AddFirst(mShown);
            }
            Show(info);
        }
        else
        {
            mWaiting.AddLast(info);
        }
    }

    public void Tick(uint deltime)
    {
        // Boxes asked for before the UI was released wait for a UI that is gone.
        while (mWaiting.Count > 0 && mWaiting.First.Value.uiMan != UIManager.Instance)
        {
            mWaiting.RemoveFirst();
        }

        if (mWaiting.Count == 0 || GetShownBox() != null)
        {
            return;
        }

        MsgBoxInfo info = mWaiting.First.Value;
        mWaiting.RemoveFirst();
        Show(info);
    }

    private DlgMsgBox GetShownBox()
    {
        UIManager uiMan = UIManager.Instance;
        DlgMsgBox dlg = uiMan != null ? uiMan.GetDialog<DlgMsgBox>() : null;
        return dlg != null && dlg.IsShow() ? dlg : null;
    }

    private void Show(MsgBoxInfo info)
    {
        DlgMsgBox dlg = UIManager.Instance.OpenDialog<DlgMsgBox>(false);
        if (dlg == null)
        {
            mShown = null;
            return;
        }

        mShown = info;
        dlg.SetTopLayer(info.isTopest);
        dlg.SetInfo(info.style, info.text, info.title, info.callback, info.info1, info.info2, info.info3, info.btnPosChange);
    }
}
