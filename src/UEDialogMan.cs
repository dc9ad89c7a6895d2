/// <summary>
/// The talk on show (an NPC's or a task's words, by its talk id): one at a time, a new one
/// replacing the old; a jump to another instance ends it.
/// </summary>
public class UEDialogMan
{
    public uint CurTalkID { get; private set; }
    public UETalkType CurTalkType { get; private set; }
    public string CurTalkMsg { get; private set; }
    public TALK_PROC CurTalk { get; private set; }
    public uint ShownTime { get; private set; }

    /// <summary>
    /// Shows talk talkID; a talk id with no talk data and no text shows nothing.
    /// </summary>
    public bool ShowTalk(uint talkID, UETalkType type, string msg = null)
    {
        TALK_PROC talk = null;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            DATA_TYPE dataType;
            talk = dataMan.GetData(talkID, ID_SPACE.ID_SPACE_TALK, out dataType) as TALK_PROC;
        }
        if (talk == null && string.IsNullOrEmpty(msg))
        {
            return false;
        }
        CurTalkID = talkID;
        CurTalkType = type;
        CurTalkMsg = msg;
        CurTalk = talk;
        ShownTime = 0;
        return true;
    }

    public void CloseTalk()
    {
        CurTalkID = 0;
        CurTalk = null;
        CurTalkMsg = null;
        CurTalkType = UETalkType.NONE;
    }

    public void OnJumpToInstance()
    {
        CloseTalk();
    }

    public void Tick(uint deltime)
    {
        if (CurTalkID != 0 || CurTalkMsg != null)
        {
            ShownTime += deltime;
        }
    }
}
