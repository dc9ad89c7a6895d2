/// <summary>
/// The red point of FeederTask, shown or hidden as UERedPointMan.ShowNewRedPoint is told. Which buttons
/// it marks no code here says, so it marks none.
/// </summary>
public class UERedPointNewFeederTask : UERedPointNewBase
{
}
