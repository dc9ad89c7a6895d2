
/// <summary>
/// A dialog that UIManager opens from its view and closes: closing it removes it from UIManager
/// and destroys its object. A button named BackButton in its view calls BackButtonOnClick.
/// </summary>
public class DlgPanel : DlgChild
{
    public const string BACK_BUTTON_NAME = "BackButton";

    public override void OnInit()
    {
        base.OnInit();

        DlgButton backButton = UEMonoTools.GetComponentInChildrenByName<DlgButton>(gameObject, BACK_BUTTON_NAME, true);
        if (backButton != null)
        {
            backButton.SetOnClickCallback(BackButtonOnClick);
        }
    }

    protected virtual void BackButtonOnClick()
    {
        Close();
    }

    public override void Close()
    {
        DlgChild[] children = GetComponentsInChildren<DlgChild>(true);
        base.Close();

        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != this)
            {
                children[i].OnClose();
            }
        }

        if (UIManager.Instance != null)
        {
            UIManager.Instance.OnDialogClosed(this);
        }
        Destroy(gameObject);
    }

    public static void CloseAll()
    {
        UIManager.Instance.CloseAllDialogBut(UIDataUtil.GetDlgsSavedOnBtnClose());
    }
}
