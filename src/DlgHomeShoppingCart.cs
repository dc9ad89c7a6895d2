public class DlgHomeShoppingCart : DlgPanel
{
    public void PlayTweenByMid(int previewId)
    {
    }

    public void Refresh()
    {
    }
}
