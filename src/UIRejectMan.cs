/// <summary>
/// The rules by which one dialog shuts others: each rule names the dialog shut and whether it comes
/// back when the first closes.
/// </summary>
public class UIRejectMan
{
    public class UIRejectInfo
    {
        public string rejectedDlgName;
        public bool needRecover;
    }
}
