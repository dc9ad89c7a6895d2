/// <summary>
/// The red point of EquipCompose. Which buttons it marks and on what condition no code here says, so it
/// marks none and never shows.
/// </summary>
public class UERedPointEquipCompose : UERedPointBase
{
}
