/*
 * For each fund type, shows how many free draws are left or, while a cooldown runs, the time until
 * it ends. The draw button calls LuckyDraw with the money fund type. Showing the panel or
 * switching its page reads the lottery's free info again and refills both labels.
 */
using UnityEngine;

/// <summary>
/// The lottery: for money and for cash, the free draws left, or the time until the next one; the
/// draw button draws with money.
/// </summary>
public class DlgLottery : DlgPanel
{
    public enum SHOW_LOTTERY_TYPE
    {
        LUCK,
    }

    public GameObject _luckPage;
    public UILabel _moneyFreeLabel;
    public UILabel _cashFreeLabel;
    public DlgButton _drawButton;

    public override void OnInit()
    {
        base.OnInit();
        _drawButton.SetOnClickCallback(delegate () { UEC2SCmd.LuckyDraw(UELottery.FUND_TYPE.MONEY); });
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void ShowLotteryType(SHOW_LOTTERY_TYPE luck)
    {
        if (_luckPage != null)
        {
            _luckPage.SetActive(luck == SHOW_LOTTERY_TYPE.LUCK);
        }
        UpdateView();
    }

    public void UpdateView()
    {
        ShowFree(_moneyFreeLabel, UELottery.FUND_TYPE.MONEY);
        ShowFree(_cashFreeLabel, UELottery.FUND_TYPE.CASH);
    }

    private void ShowFree(UILabel label, UELottery.FUND_TYPE type)
    {
        UELottery lottery = UEGlobal.GetLottery();
        UELottery.LotteryFreeInfo info = lottery != null ? lottery.GetFreeInfo(type) : null;
        // A missing label or missing free info leaves the label as it was.
        if (label == null || info == null)
        {
            return;
        }
        // wait is the cooldown's end minus now; for example, CoolTime 1000 and now 940 give wait
        // 60. With a free draw left, the label then shows the time string for 60; otherwise it
        // shows the count left.
        int wait = info.CoolTime - UETimeUtil.GetTime();
        label.text = info.LeftFreeNum > 0 && wait > 0 ? UIUtility.TimeToString(wait) : info.LeftFreeNum.ToString();
    }
}
