/// <summary>
/// The water marks a screenshot can carry: fixed in place, following the view, or for sharing.
/// </summary>
public enum UEWaterMarkType
{
    WMT_FIXED = 0,
    WMT_FLEX,
    WMT_SHARE,
}
