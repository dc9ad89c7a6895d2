/// <summary>
/// A camera control for a home: what the home's decorating asks of the camera whichever way it
/// moves (UEHomeCamCtrl is the one the camera manager uses).
/// </summary>
public class UEHomeCameraCtrl : UECameraCtrl
{
}
