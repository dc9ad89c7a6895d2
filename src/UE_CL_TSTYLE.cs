/// <summary>
/// What a task notify from the client asks (UEGSC2STaskNotify's type): finish a task, or reset
/// the bounty tasks, as UETaskDef.ClientNotification numbers them.
/// </summary>
public enum UE_CL_TSTYLE
{
    TS_FINISH = 1,
    TS_RESET,
    TS_WIPEOUT,
}
