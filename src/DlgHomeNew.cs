public class DlgHomeNew : DlgPanel
{
    public void OnHouseInfoReceive(UEGSS2CHomeGetHouseInfoRE homeHouseInfo)
    {
    }

    public void OnQueryMsgReceive(LANRAREL.HomeAnnouncementQuery_Re rpc)
    {
    }
}
