/// <summary>
/// The red point of HomeCompose. Which buttons it marks and on what condition no code here says, so it
/// marks none and never shows.
/// </summary>
public class UERedPointHomeCompose : UERedPointBase
{
}
