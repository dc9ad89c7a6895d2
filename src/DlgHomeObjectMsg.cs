public class DlgHomeObjectMsg : DlgPanel
{
    public void Init(string msg, System.Action<bool, object> callback, bool flag, uint regionID, UEGSS2CSyncHouseInfo.house_info houseInfo)
    {
    }
}
