/// <summary>
/// The random shop, shown as UERedPointMan.ShowNewRedPoint is told. It marks the exchange window's
/// random tab.
/// </summary>
public class UERedPointNewRandomShop : UERedPointNewBase
{
    protected override void SetRedPointBtns()
    {
        DlgExchangeMain dlgExchange = UEGlobal.GetUIMan().GetDialog<DlgExchangeMain>();
        if (dlgExchange != null)
        {
            AddBtn(dlgExchange.GetCell(DlgExchangeMain.ExchangeTab.EXCHANGE_RANDOM));
        }
    }
}
