/// <summary>
/// A buff on an object: which, its level, when it ends, who cast it and what shows of it.
/// </summary>
public class BuffInfo
{
    public enum BUFF_TYPE
    {
        BUFF = 0,
        DEBUFF,
        CONTROL,
    }

    public int id;
    public int level;
    public long endTime;
    public int persistTime;
    public long sender;
    public int priority;
    public long icon_id;
    public int playedAttID;
    public UECounter buffCounter;
    public BUFF_TYPE BuffType;
    public string Desc;
    public bool IsNew;

    /// <summary>
    /// A buff with no icon is not shown.
    /// </summary>
    public bool CanBuffDisplay()
    {
        return icon_id > 0;
    }

    public void CopyBuffInfo(BuffInfo other)
    {
        id = other.id;
        level = other.level;
        endTime = other.endTime;
        persistTime = other.persistTime;
        sender = other.sender;
        priority = other.priority;
        icon_id = other.icon_id;
        playedAttID = other.playedAttID;
        buffCounter = other.buffCounter;
        BuffType = other.BuffType;
        Desc = other.Desc;
        IsNew = other.IsNew;
    }
}
