/// <summary>
/// The red point of CommonCultivateMount1. Which buttons it marks and on what condition no code here says, so it
/// marks none and never shows.
/// </summary>
public class UERedPointCommonCultivateMount1 : UERedPointBase
{
}
