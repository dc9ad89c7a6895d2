/// <summary>
/// A panel class declaring no members beyond those DlgPanel provides.
/// </summary>
public class DlgHomeMainTenanceDeposit : DlgPanel
{
}
