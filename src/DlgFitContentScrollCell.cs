/// <summary>
/// A cell of a fit-content scroll view, whose height follows its content. The view calls OnInit
/// once when the cell comes into it.
/// </summary>
public class DlgFitContentScrollCell : DlgGridCell
{
    private bool mInited = false;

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
}
