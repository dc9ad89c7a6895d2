public class DlgChangeProfession : DlgPanel
{
    public void OnChangeProfCmdRe(UEGSS2CSwitchProf_Re cmd)
    {
    }
}
