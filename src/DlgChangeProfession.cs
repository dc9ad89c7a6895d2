/// <summary>
/// Changing the host's profession; the server's answer that the change is made closes it.
/// </summary>
public class DlgChangeProfession : DlgPanel
{
    public void OnChangeProfCmdRe(UEGSS2CSwitchProf_Re cmd)
    {
        UEGlobal.GetUIMan().CloseDialog<DlgChangeProfession>();
    }
}
