/// <summary>
/// A panel defining one event ID, equal to HelpEventType.GAIN_SPEC_ITEM.
/// </summary>
public class DlgHelp : DlgPanel
{
    public enum EventID
    {
        EID_GETITEM = HelpEventType.GAIN_SPEC_ITEM,
    }
}
