/// <summary>
/// The kinds of help events and how a help is shown.
/// </summary>
public class UEHelpMan
{
    public enum HELP_EVENT_TYPE
    {
        GET_TASK = HelpEventType.ACCEPT_TASK,
        COMPLETE_TASK = HelpEventType.FINISH_TASK,
    }

    public enum HelpShowType
    {
        LevelChange = HelpEventType.REACH_LEVEL,
    }
}
