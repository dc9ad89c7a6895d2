/*
 * Wires the unfold and fold tweens to the mIsUnfold flag during Init, so Init must run before the
 * skill panel plays them. SetShortcut supplies the skill that UpdateShortcutIcon draws and that
 * Tick reads every frame for the cool-down fill. The long press is timed in Tick from the moment
 * OnPress reports a press. The active-skill effect is loaded lazily by SetBtnEffectVisible and
 * released on destroy.
 */
using UnityEngine;

/// <summary>
/// A skill button of the main UI: the icon of the skill in its shortcut, a lock when the slot has
/// no skill, the cool down over the icon, a notice when a locked button is pressed, the effect of
/// an active skill, and a long press after LONG_PRESS_TIME seconds. It is unfolded or folded with
/// the skill panel: its tweens of the panel's unfold and fold groups tell which it is.
/// </summary>
public class DlgButtonSkill : DlgButton
{
    public enum IconState
    {
        NONE,
        SHOW_ALL,
        NO_LOCKED,
    }

    /// <summary>
    /// Seconds a press must be held. Tick adds Time.deltaTime each frame, so at 60 frames per
    /// second this takes about 30 frames.
    /// </summary>
    public const float LONG_PRESS_TIME = 0.5f;

    public UISprite _icon;
    public UISprite _lockSprite;
    public UISprite _coolDown;
    public GameObject _notice;
    public Transform _effectNode;

    public bool IsLock;

    /// <summary>
    /// Passed to the effect and compared with the big button's id in ResetAlpha. It stays -1 until
    /// SetBtnID is called.
    /// </summary>
    private int mBtnID = -1;
    private UEShortcutSkill mShortcut;
    private string mEffectPath;
    private UIEffect mEffect;
    private bool mIsUnfold = false;
    private ButtonDelegate mOnLongPress;
    private bool mPressing = false;
    private float mPressTime = 0f;

    public void Init(string activeSkillEffectPath)
    {
        mEffectPath = activeSkillEffectPath;
        IsLock = false;
        ShowNotice(false);

        // Passing true includes inactive children, so tweens on hidden widgets get their finish
        // callbacks too.
        UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i].tweenGroup == DlgMainSkill.UNFOLD_TWEEN_ID)
            {
                tweens[i].onFinished.Add(new EventDelegate(OnUnfoldFinished));
            }
            else if (tweens[i].tweenGroup == DlgMainSkill.FOLD_TWEEN_ID)
            {
                tweens[i].onFinished.Add(new EventDelegate(OnFoldFinished));
            }
        }
    }

    public void SetBtnID(int id)
    {
        mBtnID = id;
    }

    public void SetShortcut(UEShortcutSkill sc)
    {
        mShortcut = sc;
    }

    public UEShortcut GetShortcut()
    {
        return mShortcut;
    }

    // SHOW_ALL locks a slot without a skill; NO_LOCKED never locks; NONE shows no icon.
    public void UpdateShortcutIcon(IconState iconState)
    {
        UESkill skill = mShortcut != null ? mShortcut.GetSkill() : null;
        // With SHOW_ALL and no skill, the slot is locked and its icon hidden. With NO_LOCKED and
        // no skill, the icon is hidden but the slot is not locked.
        IsLock = iconState == IconState.SHOW_ALL && skill == null;

        if (_icon != null)
        {
            bool showIcon = iconState != IconState.NONE && skill != null;
            _icon.gameObject.SetActive(showIcon);
            if (showIcon)
            {
                UEUITools.SetSpriteName(_icon, skill.GetIconName());
            }
        }

        if (_lockSprite != null)
        {
            _lockSprite.gameObject.SetActive(IsLock);
        }
    }

    public void SetBtnEffectVisible(bool visible)
    {
        // Loads at most once while shown. Hiding nulls the effect, so a later show loads it anew.
        if (visible && mEffect == null && !string.IsNullOrEmpty(mEffectPath))
        {
            mEffect = new UIEffect(mEffectPath, _effectNode != null ? _effectNode : transform, null, mBtnID, -1);
            mEffect.Load();
        }
        else if (!visible && mEffect != null)
        {
            mEffect.Release();
            mEffect = null;
        }
    }

    public void ShowNotice(bool show)
    {
        if (_notice != null)
        {
            _notice.SetActive(show);
        }
    }

    public void SetOnLongPressCallback(ButtonDelegate callback)
    {
        mOnLongPress = callback;
    }

    public bool IsUnfold()
    {
        return mIsUnfold;
    }

    public void ResetUnfold(bool isUnfold)
    {
        mIsUnfold = isUnfold;
        ResetAlpha(isUnfold);
    }

    // Folded, only the big button shows.
    public void ResetAlpha(bool isUnfold)
    {
        // When folded, a normal button gets alpha 0 and the big one gets 1. When unfolded, every
        // button gets 1.
        float alpha = isUnfold || mBtnID == DlgMainSkill.SkillBtnID.Big ? 1f : 0f;
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].alpha = alpha;
        }
    }

    public bool IsPlaying()
    {
        // Only active objects' tweens are searched, and only enabled tweens of the two fold groups
        // count as playing.
        UITweener[] tweens = GetComponentsInChildren<UITweener>(false);
        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i].enabled && (tweens[i].tweenGroup == DlgMainSkill.UNFOLD_TWEEN_ID || tweens[i].tweenGroup == DlgMainSkill.FOLD_TWEEN_ID))
            {
                return true;
            }
        }
        return false;
    }

    protected override void OnPress(bool isPressed)
    {
        base.OnPress(isPressed);
        // The timer restarts on both press and release. Releasing before LONG_PRESS_TIME clears
        // mPressing, which cancels the long press.
        mPressing = isPressed;
        mPressTime = 0f;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mPressing)
        {
            mPressTime += Time.deltaTime;
            if (mPressTime >= LONG_PRESS_TIME)
            {
                // Cleared first so that the long press fires only once per hold.
                mPressing = false;
                // base.OnPress ignores presses on a disabled button but mPressing is still set, so
                // enablement is checked again here.
                if (mOnLongPress != null && IsEnable())
                {
                    mOnLongPress();
                }
            }
        }

        if (_coolDown != null)
        {
            UESkill skill = mShortcut != null ? mShortcut.GetSkill() : null;
            // With no shortcut or no skill, the cool-down overlay is emptied to 0.
            _coolDown.fillAmount = skill != null ? skill.GetCoolPercent() : 0f;
        }
    }

    protected override void OnDestroy()
    {
        SetBtnEffectVisible(false);
        base.OnDestroy();
    }

    private void OnUnfoldFinished()
    {
        // Set only when a tween finishes, so during a tween the flag keeps its old value;
        // IsPlaying reports that window.
        mIsUnfold = true;
    }

    private void OnFoldFinished()
    {
        mIsUnfold = false;
    }
}
