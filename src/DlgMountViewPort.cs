public class DlgMountViewPort : Dlg3DViewPort
{
    public void SetMountID(int mountID, float scale, float yOffSet)
    {
    }
}
