
/// <summary>
/// The behaviour of a scroll view's cell, a component beside its DlgGridCell. The view calls
/// OnInit once when it makes the cell and sets Index to the cell's place; NGUI's OnClick reaches it.
/// </summary>
public class DlgScrollCell : DlgObject
{
    private bool mInited = false;

    public int Index { get; set; }

    public void InitOnce()
    {
        if (!mInited)
        {
            mInited = true;
            OnInit();
        }
    }

    public virtual void OnInit()
    {
    }

    protected virtual void OnClick()
    {
    }
}
