
/// <summary>
/// A part of a dialog with the dialog lifecycle: OnCreate and OnInit once, OnPostInit, then OnShow
/// and OnHide each time it is shown or hidden, Tick each frame while shown, OnClose when closed.
/// The child parts under it are shown and hidden with it.
/// </summary>
public class DlgChild : DlgObject
{
    /// <summary>
    /// These flags let OnCreate, OnInit and OnPostInit run at most once, and OnShow and OnHide run
    /// only on a real change of state.
    /// </summary>
    private bool mCreated = false;
    private bool mInited = false;
    private bool mShown = false;
    private DlgCamLayer mCamLayer = DlgCamLayer.UI_2D;

    public DlgCamLayer CamLayer
    {
        get { return mCamLayer; }
    }

    public void Create()
    {
        if (mCreated)
        {
            return;
        }

        mCreated = true;
        OnCreate();
    }

    public virtual void OnCreate()
    {
    }

    public virtual void Init()
    {
        // Create comes first, so OnCreate always precedes OnInit; later calls return at once.
        Create();
        if (mInited)
        {
            return;
        }

        mInited = true;
        OnInit();
        OnPostInit();
    }

    public virtual void OnInit()
    {
    }

    public virtual void OnPostInit()
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnHide()
    {
    }

    public virtual void OnClose()
    {
    }

    public virtual void OperateCall(string str)
    {
    }

    public override bool IsShow()
    {
        // Both must hold: mShown stays true for a part whose parent object is inactive.
        return mShown && gameObject.activeInHierarchy;
    }

    public override void Show(bool show)
    {
        if (show)
        {
            // Showing initialises on demand, so a part shown before any Init still gets OnCreate,
            // OnInit and OnPostInit.
            Init();
            bool wasShown = mShown;
            mShown = true;
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            // A second Show(true) only reactivates the object; OnShow and the children's show do
            // not repeat.
            if (!wasShown)
            {
                OnShow();
                ShowChildren();
            }
        }
        else
        {
            // Hiding a part not marked shown only deactivates its object, with no OnHide.
            if (!mShown)
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                }
                return;
            }

            mShown = false;
            // Children are marked hidden before this object goes inactive, and this part's own
            // OnHide runs last.
            HideChildren();
            gameObject.SetActive(false);
            OnHide();
        }
    }

    public virtual void Close()
    {
        // Hiding first means OnHide runs before OnClose.
        Show(false);
        OnClose();
    }

    public void SetLayer(DlgCamLayer layer)
    {
        mCamLayer = layer;
    }

    public void SetTopLayer(bool top)
    {
        SetLayer(top ? DlgCamLayer.UI_2D_Top : DlgCamLayer.UI_2D);
    }

    public virtual void ResetLayer()
    {
        SetLayer(DlgCamLayer.UI_2D);
    }

    public T GetDialog<T>() where T : DlgChild
    {
        // Searches inactive objects too and skips this object, returning the first match or null.
        T[] children = GetComponentsInChildren<T>(true);
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != this)
            {
                return children[i];
            }
        }
        return null;
    }

    private void ShowChildren()
    {
        // Only active children are shown; inactive ones stay as they are until shown themselves.
        DlgChild[] children = GetComponentsInChildren<DlgChild>(false);
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != this && !children[i].mShown)
            {
                children[i].Show(true);
            }
        }
    }

    private void HideChildren()
    {
        // Inactive children are included so any marked shown still gets OnHide; their objects are
        // not deactivated here, as deactivating this one takes them out of the hierarchy.
        DlgChild[] children = GetComponentsInChildren<DlgChild>(true);
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != this && children[i].mShown)
            {
                children[i].mShown = false;
                children[i].OnHide();
            }
        }
    }
}
