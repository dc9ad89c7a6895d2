public class DlgHomeObjectMsgShare : DlgPanel
{
    public void SetTriggerReginId(uint regionID)
    {
    }
}
