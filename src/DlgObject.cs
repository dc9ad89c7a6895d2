using UnityEngine;

/// <summary>
/// The base of every piece of the dialog framework: a component that can be shown, hidden, greyed
/// and ticked once a frame while it is shown.
/// </summary>
public class DlgObject : MonoBehaviour
{
    // Sprites that keep their colour when the object is greyed.
    public UIBasicSprite[] NoGraySprites;

    protected bool mIsGray = false;

    protected virtual void Awake()
    {
    }

    // The anchors count as updated once, when the object starts.
    protected virtual void Start()
    {
        OnEachAnchorUpdated();
    }

    protected virtual void Update()
    {
        if (IsShow())
        {
            Tick();
        }
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void OnEachAnchorUpdated()
    {
    }

    protected virtual void Tick()
    {
    }

    public virtual void Show(bool show)
    {
        if (gameObject.activeSelf != show)
        {
            gameObject.SetActive(show);
        }
    }

    public void Show()
    {
        Show(true);
    }

    public virtual void Hide()
    {
        Show(false);
    }

    public virtual bool IsShow()
    {
        return gameObject.activeSelf;
    }

    public virtual bool IsEnable()
    {
        return enabled && IsShow();
    }

    public virtual void SetGray(bool gray)
    {
        mIsGray = gray;

        UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            UIBasicSprite sprite = widgets[i] as UIBasicSprite;
            if (sprite == null || !NoGrayContains(sprite))
            {
                widgets[i].SetGray(gray);
            }
        }
    }

    public bool NoGrayContains(UIBasicSprite sprite)
    {
        if (NoGraySprites == null || sprite == null)
        {
            return false;
        }

        for (int i = 0; i < NoGraySprites.Length; i++)
        {
            if (NoGraySprites[i] == sprite)
            {
                return true;
            }
        }
        return false;
    }
}
