/// <summary>
/// A monster: an NPC made from a monster template.
/// </summary>
public class UENPCMonster : UENPC
{
    public UENPCMonster(UENPCMan manager) : base(manager)
    {
        ClassID = OBJECT_CLASS.OCID_MONSTERNPC;
    }

    public override bool Init(InfoNPC info)
    {
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        MonDataConf = dataMan == null ? null : dataMan.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as MONSTER_CONFIG;
        return base.Init(info);
    }

    // The touch radius the monster has at a strong factor of 1.
    public float BaseTouchRadius { get; set; }

    /// <summary>
    /// A stronger monster is bigger: its touch radius grows with its strong factor.
    /// </summary>
    public void UpdateTouchRadius(float strongFactor)
    {
        if (BaseTouchRadius <= 0)
            BaseTouchRadius = TouchRadius > 0 ? TouchRadius : 0.5f;
        TouchRadius = BaseTouchRadius * (strongFactor > 0 ? strongFactor : 1.0f);
    }
}
