/// <summary>
/// A red point that is shown or hidden by what arrives (UERedPointMan.ShowNewRedPoint), not by a
/// condition of its own.
/// </summary>
public class UERedPointNewBase : UERedPointBase
{
    private bool mShow;

    public void ShowRedPoint(bool isShow)
    {
        mShow = isShow;
    }

    public override bool CanShow()
    {
        return mShow;
    }
}
