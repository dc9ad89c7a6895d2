/*
 * Places a hover panel beside a base widget in screen space and converts positions through the 2D
 * UI camera. AlignWith stores the base center and size, then computes the hint's bottom-left
 * corner. It tries a preferred horizontal and vertical side first, falls back to the other side,
 * and clamps to the screen. SetHintScreenCornerPos turns that corner into the hint center and
 * moves the transform there. While shown, a touch-down outside both the hint and base rectangles
 * closes the panel, so AlignWith must run first for those rectangles to be valid.
 */
using UnityEngine;

/// <summary>
/// 通用跟随Hover
/// </summary>
public class DlgCommonHover : DlgPanel
{
    // hover窗口底图控件
    public UIWidget BgWidget;

    // 默认是否hint呈上方对齐
    public bool PreferTop;

    // 默认是否hint呈左方对齐
    public bool PreferLeft = true;

    //    是否与底
    public bool AlineWithBaseY = true;
    /// <summary>
    /// When true, the hint's edge lines up with the base's edge, overlapping it, instead of sitting
    /// beside it.
    /// </summary>
    public bool AlineWithBaseX;

    // 当前base位置(屏幕坐标)
    protected Vector2 mBaseScreenPos;

    // 当前base大小(屏幕坐标)
    protected Vector2 mBaseScreenSize;

    // 当前hint位置(屏幕坐标)
    protected Vector2 mHintScreenPos;

    // 当前hint位置(世界坐标)
    protected Vector2 mHintWorldPos;

    // 设置基础部分世界坐标
    public void SetBaseWorldPos(Vector2 baseWorldPos)
    {
        // The base position is kept as the screen point of the base's center.
        Vector3 v = DlgRoot.Instance.Camera2D.WorldToScreenPoint(baseWorldPos);
        mBaseScreenPos = new Vector2(v.x, v.y);
    }

    // 设置基础部分屏幕大小
    public void SetBaseScreenSize(Vector2 baseScreenSize)
    {
        mBaseScreenSize = baseScreenSize;
    }

    // 设置hint左下角屏幕坐标
    public void SetHintScreenCornerPos(Vector2 cornerSceenPos)
    {
        // Corner plus half the size gives the center; for example, corner (100,50) with size
        // (200,80) gives center (200,90).
        SetHintScreenPos(cornerSceenPos + GetHintSceenSize() * 0.5f);
    }

    // 设置hint中心屏幕坐标
    public void SetHintScreenPos(Vector2 hintSceenPos)
    {
        mHintScreenPos = hintSceenPos;

        // The transform is moved to the world point of the hint center.
        mHintWorldPos = DlgRoot.Instance.Camera2D.ScreenToWorldPoint(mHintScreenPos);

        transform.position = mHintWorldPos;
    }

    // 获取基础部分屏幕坐标
    public Vector2 GetBaseSceenPos()
    {
        return mBaseScreenPos;
    }

    // 获取基础部分屏幕大小
    public Vector2 GetBaseSceenSize()
    {
        return mBaseScreenSize;
    }

    // 获取Hint屏幕大小
    public virtual Vector2 GetHintSceenSize()
    {
        // The background widget's localSize is used directly as the hint's screen size.
        return BgWidget.localSize;
    }

    // 获取hint世界坐标
    public virtual Vector2 GetHintWorldPos()
    {
        return mHintWorldPos;
    }

    // 获取hint屏幕坐标
    public virtual Vector2 GetHintScreenPos()
    {
        return mHintScreenPos;
    }

    // hint是否在base的左边
    public bool IsOnBaseLeft()
    {
        return mHintScreenPos.x < mBaseScreenPos.x;
    }

    public virtual void AlignWith(UIWidget baseWidget)
    {
        if (baseWidget != null)
        {
            // Uses the widget's world center and its local size as the base rectangle.
            AlignWith(baseWidget.worldCenter, baseWidget.localSize);
        }
    }

    // 与按钮基础部分对齐
    public virtual void AlignWith(DlgButton btn)
    {
        if (btn != null)
        {
            UIWidget center = btn.GetComponent<UIWidget>();
            AlignWith(center);
        }
    }

    // 基础部分世界坐标对齐方式    基础大小
    public virtual void AlignWith(Vector2 baseWorldPos, Vector2 baseScreenSize)
    {
        SetBaseWorldPos(baseWorldPos);
        SetBaseScreenSize(baseScreenSize);
        // 计算各种中心左边
        Vector2 cornerSceenPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        //默认从屏幕正中间左边开始
        Vector2 baseSceenPos = GetBaseSceenPos();
        baseScreenSize = GetBaseSceenSize();
        float hintWidth = GetHintSceenSize().x;
        float hintHeight = GetHintSceenSize().y;

        float hBaseWidth = baseScreenSize.x * 0.5f;
        float hBaseHeight = baseScreenSize.y * 0.5f;

        // 位置判断
        if (PreferLeft)
        {
            // Tests whether the hint fits to the right of the base. Example with screen width
            // 1280, base width 100 and hint width 300: a base at x 1200 gives 1550, which does not
            // fit, so the corner goes to 1200 - 300 - 50 = 850; a base at x 400 fits, giving
            // corner 450.
            if (baseSceenPos.x + hBaseWidth + hintWidth > Screen.width)
            {
                // 左方放不下
                if (AlineWithBaseX)
                    cornerSceenPos.x = baseSceenPos.x - hintWidth + hBaseWidth;
                else
                    cornerSceenPos.x = baseSceenPos.x - hintWidth - hBaseWidth;
                cornerSceenPos.x = Mathf.Clamp(cornerSceenPos.x, 0, float.MaxValue);
            }
            else
            {
                // 左方放得下
                if (AlineWithBaseX)
                    cornerSceenPos.x = baseSceenPos.x - hBaseWidth;
                else
                    cornerSceenPos.x = baseSceenPos.x + hBaseWidth;
                cornerSceenPos.x = Mathf.Clamp(cornerSceenPos.x, float.MinValue, Screen.width);
            }
        }
        else
        {
            // Same placement as the PreferLeft branch, except when the sum equals Screen.width
            // exactly.
            if (baseSceenPos.x + hBaseWidth + hintWidth < Screen.width)
            {
                // 右方放得下
                if (AlineWithBaseX)
                    cornerSceenPos.x = baseSceenPos.x - hBaseWidth;
                else
                    cornerSceenPos.x = baseSceenPos.x + hBaseWidth;
                cornerSceenPos.x = Mathf.Clamp(cornerSceenPos.x, float.MinValue, Screen.width);
            }
            else
            {
                // 右方放不下
                if (AlineWithBaseX)
                    cornerSceenPos.x = baseSceenPos.x - hintWidth + hBaseWidth;
                else
                    cornerSceenPos.x = baseSceenPos.x - hintWidth - hBaseWidth;
                cornerSceenPos.x = Mathf.Clamp(cornerSceenPos.x, 0, float.MaxValue);
            }
        }
        if (PreferTop)
        {
            // Screen y grows upward, so "above" starts the corner at the base. Example with screen
            // height 720, base y 600, base height 40 and hint height 200: 780 does not fit above,
            // and 420 fits below, giving corner y 380 when not aligned.
            if (baseSceenPos.y - hBaseHeight + hintHeight < Screen.height)
            {
                // 上方放得下
                if (AlineWithBaseY)
                    cornerSceenPos.y = baseSceenPos.y - hBaseHeight;
                else
                    cornerSceenPos.y = baseSceenPos.y + hBaseHeight;
                cornerSceenPos.y = Mathf.Clamp(cornerSceenPos.y, 0, float.MaxValue);
            }
            else if (baseSceenPos.y + hBaseHeight - hintHeight > 0)
            {
                // 下方放得下
                if (AlineWithBaseY)
                    cornerSceenPos.y = baseSceenPos.y + hBaseHeight - hintHeight;
                else
                    cornerSceenPos.y = baseSceenPos.y - hBaseHeight - hintHeight;
                cornerSceenPos.y = Mathf.Clamp(cornerSceenPos.y, 0, float.MaxValue);
            }
            else
            {
                // 都放不下
                cornerSceenPos.y = Screen.height - hintHeight;
                // Only the upper bound is clamped, so a hint taller than the screen gets a
                // negative corner.
                cornerSceenPos.y = Mathf.Clamp(cornerSceenPos.y, float.MinValue, Screen.height);
            }
        }
        else
        {
            // Without PreferTop, placement below the base is tried first and above only as a
            // fallback.
            if (baseSceenPos.y + hBaseHeight - hintHeight > 0)
            {
                // 下方放得下
                if (AlineWithBaseY)
                    cornerSceenPos.y = baseSceenPos.y + hBaseHeight - hintHeight;
                else
                    cornerSceenPos.y = baseSceenPos.y - hBaseHeight - hintHeight;
                cornerSceenPos.y = Mathf.Clamp(cornerSceenPos.y, 0, float.MaxValue);
            }
            else if (baseSceenPos.y - hBaseHeight + hintHeight < Screen.height)
            {
                // 上方放得下
                if (AlineWithBaseY)
                    cornerSceenPos.y = baseSceenPos.y - hBaseHeight;
                else
                    cornerSceenPos.y = baseSceenPos.y + hBaseHeight;
                cornerSceenPos.y = Mathf.Clamp(cornerSceenPos.y, 0, float.MaxValue);
            }
            else
            {
                // 都放不下
                cornerSceenPos.y = Screen.height - hintHeight;
                cornerSceenPos.y = Mathf.Clamp(cornerSceenPos.y, float.MinValue, Screen.height);
            }
        }
        SetHintScreenCornerPos(cornerSceenPos);
    }
    public override void OnShow()
    {
        base.OnShow();
        // Subscribing on show and removing on hide keeps a single handler registered while
        // visible.
        EasyTouch.On_TouchDown += OnTouchDownEvent;
    }

    void OnTouchDownEvent(Gesture gesture)
    {
        // Uses the touch's start point; touches inside either rectangle keep the hover open.
        if (!IsPosOnHint(gesture.startPosition) && !IsPosOnBase(gesture.startPosition))
        {
            Close();
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        EasyTouch.On_TouchDown -= OnTouchDownEvent;
    }

    public bool IsPosOnBase(Vector2 screenPos)
    {
        Vector2 v = GetHintSceenSize();
        // The test is strict, so a point exactly on an edge counts as outside.
        if ((screenPos.x > mBaseScreenPos.x - mBaseScreenSize.x * 0.5f) && (screenPos.x < mBaseScreenPos.x + mBaseScreenSize.x * 0.5f)
            && (screenPos.y > mBaseScreenPos.y - mBaseScreenSize.y * 0.5f) && (screenPos.y < mBaseScreenPos.y + mBaseScreenSize.y * 0.5f))
            return true;
        return false;
    }

    public bool IsPosOnHint(Vector2 screenPos)
    {
        Vector2 v = GetHintSceenSize();
        // Uses the current hint size around the stored center.
        if ((screenPos.x > mHintScreenPos.x - v.x * 0.5f) && (screenPos.x < mHintScreenPos.x + v.x * 0.5f)
            && (screenPos.y > mHintScreenPos.y - v.y * 0.5f) && (screenPos.y < mHintScreenPos.y + v.y * 0.5f))
            return true;
        return false;
    }
}
