/// <summary>
/// The red point of UnlockSkin. Which buttons it marks and on what condition no code here says, so it
/// marks none and never shows.
/// </summary>
public class UERedPointUnlockSkin : UERedPointBase
{
}
