/// <summary>
/// The red point of Arena3V3. Which buttons it marks and on what condition no code here says, so it
/// marks none and never shows.
/// </summary>
public class UERedPointArena3V3 : UERedPointBase
{
}
