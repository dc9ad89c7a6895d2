/// <summary>
/// A mine that players gather. GatherCheck tells which of the asked conditions stop the host from
/// gathering it.
/// </summary>
public class UEMatterMine : UEMatter
{
    public enum MINE_STATUS
    {
        IDLE = 0,
        GATHERING,
    }

    // GatherCheck bits.
    public const uint CHECK_STATUS = 1u;
    public const uint CHECK_DISTANCE = 2u;

    public UEMatterMine(UEMatterMan manager) : base(manager)
    {
    }

    public MINE_CONFIG MineConf { get; private set; }
    public MINE_STATUS Status { get; set; }
    public long GatheringPlayer { get; set; }

    public override bool Init(InfoMatter info, bool born)
    {
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        MineConf = dataMan == null ? null : dataMan.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as MINE_CONFIG;
        return base.Init(info, born);
    }

    public bool CanTouch()
    {
        return MineConf != null && DistToHost <= MineConf.stop_gather_dist;
    }

    /// <summary>
    /// Returns the bits of mask whose condition fails: CHECK_STATUS while another player gathers
    /// the mine, CHECK_DISTANCE when the host is beyond the stop distance. 0 means it can be
    /// gathered.
    /// </summary>
    public uint GatherCheck(bool showHint, uint mask)
    {
        uint ret = 0;
        if ((mask & CHECK_STATUS) != 0 && Status == MINE_STATUS.GATHERING && GatheringPlayer != UEGlobal.GetHostPlayerID())
        {
            ret |= CHECK_STATUS;
        }
        if ((mask & CHECK_DISTANCE) != 0 && (MineConf == null || DistToHost > MineConf.stop_gather_dist))
        {
            ret |= CHECK_DISTANCE;
        }
        return ret;
    }
}
