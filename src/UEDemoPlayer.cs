/// <summary>
/// A player shown outside the world's players: in the role choice, in a skill preview or as the
/// look of a player's shadow NPC. It loads the body of its profession and gender in its skin.
/// </summary>
public class UEDemoPlayer : UEPlayer
{
    public UEDemoPlayer(UEPlayerMan manager) : base(manager)
    {
    }

    public DemoPlayerInfo Info { get; private set; }

    public bool Init(DemoPlayerInfo info)
    {
        Info = info;
        Profession = info.profession;
        Gender = info.gender;
        SetNewSkin(info.skinId);
        if (!LoadPlayerModel())
        {
            return false;
        }
        if (PlayerEntity != null && info.loadedCallBack != null)
        {
            PlayerEntity.OnLoadResource += info.loadedCallBack;
        }
        return true;
    }

    /// <summary>
    /// True once the body with its skin and attachments has loaded.
    /// </summary>
    public bool IsResComplete()
    {
        return IsResReady(BelraVex.UEMODEL_TYPE.ENTITY) && IsResReady(BelraVex.UEMODEL_TYPE.SKIN);
    }

    public void PlayPreviewSkillAction(string actname, bool restart, int time, SkillATTParam att)
    {
        PlaySkillAction(actname, restart, time, att);
    }
}
