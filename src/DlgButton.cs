using UnityEngine;

/// <summary>
/// The project's button: NGUI's OnPress and OnClick messages reach it and call the callbacks that
/// the dialog set. A disabled button calls none. Its red points are the child objects named
/// RedPoint and the point's type (RedPointRed, RedPointYellow, RedPointTimeLimit).
/// </summary>
public class DlgButton : DlgObject
{
    public delegate void ButtonDelegate();

    public enum RedPointType
    {
        Red,
        Yellow,
        TimeLimit,
    }

    public const string RED_POINT_NAME = "RedPoint";

    private ButtonDelegate mOnClick;
    private ButtonDelegate mOnPressDown;
    private ButtonDelegate mOnPressUp;
    private ButtonDelegate mKeepPressTick;
    private bool mIsEnable = true;
    private bool mIsPressed = false;

    public void SetOnClickCallback(ButtonDelegate callback)
    {
        mOnClick = callback;
    }

    public void SetOnPressDownCallback(ButtonDelegate callback)
    {
        mOnPressDown = callback;
    }

    public void SetOnPressUpCallback(ButtonDelegate callback)
    {
        mOnPressUp = callback;
    }

    public void SetKeepPressTickCallback(ButtonDelegate callback)
    {
        mKeepPressTick = callback;
    }

    public void SetEnable(bool enable)
    {
        SetEnable(enable, true);
    }

    // changeGray: a disabled button is greyed, an enabled one is not.
    public void SetEnable(bool enable, bool changeGray)
    {
        mIsEnable = enable;
        if (changeGray)
        {
            SetGray(!enable);
        }
    }

    public override bool IsEnable()
    {
        return mIsEnable;
    }

    public void SimulateClick()
    {
        OnClick();
    }

    public void ShowRedPoint(bool show, RedPointType type)
    {
        for (RedPointType t = RedPointType.Red; t <= RedPointType.TimeLimit; t++)
        {
            Transform point = transform.Find(RED_POINT_NAME + t);
            if (point == null && show && t == type)
            {
                // A view that holds no sprite for the point gets a blank one.
                GameObject obj = new GameObject(RED_POINT_NAME + t);
                obj.transform.SetParent(transform, false);
                obj.AddComponent<UISprite>();
                point = obj.transform;
            }
            if (point != null)
            {
                point.gameObject.SetActive(show && t == type);
            }
        }
    }

    protected virtual void OnClick()
    {
        if (!mIsEnable)
        {
            return;
        }

        UIManager.SetLastHitButton(this);
        if (mOnClick != null)
        {
            mOnClick();
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!mIsEnable)
        {
            mIsPressed = false;
            return;
        }

        mIsPressed = isPressed;
        ButtonDelegate callback = isPressed ? mOnPressDown : mOnPressUp;
        if (callback != null)
        {
            callback();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        mIsPressed = false;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mIsPressed && mKeepPressTick != null)
        {
            mKeepPressTick();
        }
    }
}
