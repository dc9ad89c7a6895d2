/// <summary>
/// What a general growth answer was for (its op_type): the same order as
/// UECommonCultivateDef.OpType.
/// </summary>
public enum OP_GENERAL_GROWTH_GODDESS
{
    OGG_UNLOCK = UECommonCultivateDef.OpType.UNLOCK,
    OGG_UPGRADE = UECommonCultivateDef.OpType.UPGRADE,
    OGG_BREAK = UECommonCultivateDef.OpType.BREAK,
}
