public class DlgElementPowerShow : DlgChild
{
    public void InitResData(int profession, int branch)
    {
    }

    public void UpdateBtnEffectShow(bool arg0, bool arg1)
    {
    }

    public void UpdateShowData(int arg0)
    {
    }
}
