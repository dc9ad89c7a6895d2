public class DlgSharePictures : DlgPanel
{
    public void CaptureMainCamera()
    {
    }
}
