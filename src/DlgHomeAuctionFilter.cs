public class DlgHomeAuctionFilter : DlgPanel
{
    public void ReFreshPage()
    {
    }

    public void ReFreshWorldOpenCountDown(LANRAREL.HomeWorldOpenCountDown_Re rpc)
    {
    }

    public void SetHomeAllHouseData(UEGSS2CHomeGetAllHouseInfoRe homeAllHouseInfo)
    {
    }

    public void UpdateHouseInfo(UEGSS2CHomeAcutionRe acutionReInfo)
    {
    }

    public void UpdateHouseInfo(UEGSS2CHomeGetHouseInfoRE houseInfo)
    {
    }
}
