public class DlgJoinTheCamp : DlgPanel
{
    public void SetBoomInfo(LANRAREL.Rpcdata.CampBoomInfo firstInfo, LANRAREL.Rpcdata.CampBoomInfo secondInfo)
    {
    }

    public void ShowContent()
    {
    }
}
