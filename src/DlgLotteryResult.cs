public class DlgLotteryResult : DlgPanel
{
}
