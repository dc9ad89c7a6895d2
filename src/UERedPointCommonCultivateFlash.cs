/// <summary>
/// The red point of CommonCultivateFlash. Which buttons it marks and on what condition no code here says, so it
/// marks none and never shows.
/// </summary>
public class UERedPointCommonCultivateFlash : UERedPointBase
{
}
