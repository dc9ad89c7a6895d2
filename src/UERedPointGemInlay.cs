/// <summary>
/// The red point of gem inlaying: the gem dialog works out whether a gem can be inlaid and keeps
/// it here; which buttons it marks no code here says, so it marks none.
/// </summary>
public class UERedPointGemInlay : UERedPointBase
{
    public static bool GEM_INLAY_RED;

    public override bool CanShow()
    {
        return GEM_INLAY_RED;
    }
}
