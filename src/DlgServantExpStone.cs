public class DlgServantExpStone : DlgPanel
{
    public void ShowAddExpResult(uint tid, bool arg1)
    {
    }

    public void UpdateItem(UEHostServant.ServantItem item)
    {
    }

    public void UpdateItemExp(int tid)
    {
    }

    public void UpdateView()
    {
    }
}
