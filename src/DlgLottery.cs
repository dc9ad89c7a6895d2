public class DlgLottery : DlgPanel
{
    public enum SHOW_LOTTERY_TYPE
    {
        LUCK,
    }

    public void ShowLotteryType(SHOW_LOTTERY_TYPE luck)
    {
    }

    public void UpdateView()
    {
    }
}
