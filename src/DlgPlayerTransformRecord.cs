public class DlgPlayerTransformRecord : DlgChild
{
    public void UpdateInfo()
    {
    }
}
