/// <summary>
/// The effect a buff's visual put on an entity, to remove it again.
/// </summary>
public class BuffVisualGFX
{
    public BelraVex.UEActorEntity entity;
    public long gfxID;
}
