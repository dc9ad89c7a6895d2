public class DlgFurnitureExit : DlgPanel
{
    public void PlayAddVitalAction()
    {
    }

    public void SetEventType(FURNITURE_CONFIG.InteractEvent type)
    {
    }
}
