/// <summary>
/// Helps the host with a task: it heads him for the nearest of the task's targets.
/// </summary>
public class UETaskUtil
{
    /// <summary>
    /// Carries out the task instruction for taskTID; false when there is no host, with a hint
    /// when asked.
    /// </summary>
    public static bool HandleTaskHelpOperation(uint taskTID, bool showHint = true)
    {
        if (UEGlobal.GetHostPlayer() == null)
        {
            if (showHint)
                UEGlobal.ShowNotify(UEGlobal.GetString("TASK_NO_TARGET"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_TASK);
        instr.SetTaskParam(taskTID);
        instr.Excute();
        return true;
    }
}
