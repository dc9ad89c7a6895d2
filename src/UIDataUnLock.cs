/// <summary>
/// UnLock row; UIUnlockMan groups these by dlgName and skips rows that lack dlgName or objName.
/// </summary>
public class UIDataUnLock : UIDataBase
{
    public int limitId;
    public string errorTip;
    public string dlgName;
    public string objName;
}
