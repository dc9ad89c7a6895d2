/// <summary>
/// SaveDlg row, read by UIDataUtil to pick the dialogs kept on close or on load.
/// </summary>
public class UIDataSaveDlg : UIDataBase
{
    public string dlgName;
    public bool onBtnClose;
    public int onLoadMaxLevel;
}
