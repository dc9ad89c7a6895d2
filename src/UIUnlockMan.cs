using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a dialog's functions only once they are unlocked: each UnLock row of the UI data names a
/// dialog, the object in it that opens the function, and the limit (UIDataGeneralLimit) that must
/// be passed.
/// </summary>
public class UIUnlockMan
{
    private static UIUnlockMan msInstance = new UIUnlockMan();

    private Dictionary<string, List<UIDataUnLock>> mDlgUnlocks = new Dictionary<string, List<UIDataUnLock>>();
    private List<DlgPanel> mCheckedDlgs = new List<DlgPanel>();

    public static UIUnlockMan GetInstance()
    {
        return msInstance;
    }

    public void InitData()
    {
        mDlgUnlocks.Clear();
        mCheckedDlgs.Clear();
        List<UIDataUnLock> rows = UIDataUtil.GetLstUnLock();
        for (int i = 0; i < rows.Count; i++)
        {
            if (string.IsNullOrEmpty(rows[i].dlgName) || string.IsNullOrEmpty(rows[i].objName))
            {
                continue;
            }
            List<UIDataUnLock> list;
            if (!mDlgUnlocks.TryGetValue(rows[i].dlgName, out list))
            {
                list = new List<UIDataUnLock>();
                mDlgUnlocks[rows[i].dlgName] = list;
            }
            list.Add(rows[i]);
        }
    }

    /// <summary>
    /// Checks the dialogs checked before again, dropping those that are gone.
    /// </summary>
    public void CheckLock()
    {
        mCheckedDlgs.RemoveAll(delegate(DlgPanel dlg) { return dlg == null; });
        for (int i = 0; i < mCheckedDlgs.Count; i++)
        {
            CheckLock(mCheckedDlgs[i]);
        }
    }

    public void CheckLock(DlgPanel dlg)
    {
        List<UIDataUnLock> list;
        if (dlg == null || !mDlgUnlocks.TryGetValue(dlg.GetType().Name, out list))
        {
            return;
        }
        if (!mCheckedDlgs.Contains(dlg))
        {
            mCheckedDlgs.Add(dlg);
        }
        for (int i = 0; i < list.Count; i++)
        {
            Transform obj = FindChild(dlg.transform, list[i].objName);
            if (obj != null)
            {
                obj.gameObject.SetActive(!UEGlobal.IsLimited(list[i].limitId));
            }
        }
    }

    private static Transform FindChild(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
