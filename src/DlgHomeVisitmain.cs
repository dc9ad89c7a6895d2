public class DlgHomeVisitmain : DlgPanel
{
    public void UpdateData(LANRAREL.NormalHouseListGet_Re rpc)
    {
    }
}
