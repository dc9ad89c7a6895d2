/// <summary>
/// The referral awards: a member's award status has one bit per award, the first award in bit 0.
/// </summary>
public static class UESpreadDef
{
    public static readonly uint[] SPREAD_AWARD_MASK_ARRAY = { 1u << 0, 1u << 1, 1u << 2, 1u << 3, 1u << 4, 1u << 5, 1u << 6, 1u << 7 };
}
