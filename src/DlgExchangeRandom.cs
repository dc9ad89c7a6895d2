public class DlgExchangeRandom : DlgPanel
{
    public void Refresh(bool arg0)
    {
    }
}
