/// <summary>
/// The buy-back: the days missed that can still be bought back, as the server counts them.
/// </summary>
public class DlgWelfareBuyBack : DlgPanel
{
    public UILabel _daysLabel;

    protected override void Tick()
    {
        base.Tick();
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        UEWelfareActivityBuyBack buyBack = welfareMan == null ? null : welfareMan.GetBuyBackActivity();
        _daysLabel.text = string.Format(UEGlobal.GetString("WELFARE_BUY_BACK_DAYS"), buyBack == null || buyBack.LastInfo == null ? 0 : buyBack.LastInfo.infos.Length);
    }
}
