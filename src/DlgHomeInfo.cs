public class DlgHomeInfo : DlgPanel
{
    public void OnMainTainChangeMoneyRe(UEGSS2CHomeMainTainChangeMoneyRe maintanChangeMoney)
    {
    }

    public void OnMainTainInfoUpdate(LANRAREL.HomeMaintainQuery_Re rpc)
    {
    }

    public void OnQueryMsgReceive(LANRAREL.HomeAnnouncementQuery_Re rpc)
    {
    }

    public void OnUpdateMsgReceive(LANRAREL.HomeAnnouncementUpdate_Re rpc)
    {
    }

    public void OnVisitSettingMsgReceive(LANRAREL.HomeAccessUpdate_Re rpc)
    {
    }

    public void UpdateHostHomeInfo()
    {
    }
}
