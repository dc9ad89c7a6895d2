public class DlgServantCell : DlgScrollCell
{
    public void Init(UEHostServant.ServantItem servantItem, bool arg1)
    {
    }
}
