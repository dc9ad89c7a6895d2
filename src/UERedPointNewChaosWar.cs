/// <summary>
/// The red point of ChaosWar, shown or hidden as UERedPointMan.ShowNewRedPoint is told. Which buttons
/// it marks no code here says, so it marks none.
/// </summary>
public class UERedPointNewChaosWar : UERedPointNewBase
{
}
