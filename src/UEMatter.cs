
/// <summary>
/// A thing lying in the world (a mine, a dropped item or money), made from the server's matter
/// info.
/// </summary>
public class UEMatter : UEObject
{
    public UEMatter(UEMatterMan manager)
    {
        MatterMan = manager;
    }

    public UEMatterMan MatterMan { get; private set; }
    public long MID { get; private set; }
    public uint TID { get; private set; }
    public DATA_BASE DataConfig { get; protected set; }

    public virtual bool Init(InfoMatter info, bool born)
    {
        MID = info.mid;
        TID = info.tid;
        BornInSight = born;
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        DataConfig = dataMan == null ? null : dataMan.GetData(TID, ID_SPACE.ID_SPACE_ESSENCE, out type);
        SetServerPos(info.pos);
        SetPos(info.pos);
        SetDir(BelraVex.UEMathUtil.DecompressDirH(info.dir));
        CalculateDist();
        return true;
    }

    public bool IsMine()
    {
        return this is UEMatterMine;
    }

    public string GetMatterName()
    {
        return DataConfig == null ? string.Empty : DataConfig.name;
    }
}
