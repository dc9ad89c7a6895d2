/// <summary>
/// Talk kinds: none, a finished task, or a finished task sub-target.
/// </summary>
public enum UETalkType
{
    NONE = 0,
    TASK_FINISH,
    TASK_SUB_TARGET_FINISH,
}
