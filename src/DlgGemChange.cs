public class DlgGemChange : DlgPanel
{
    public void OnGemChangeCmdRe(UEGSS2CGemConvert_Re cmd)
    {
    }
}
