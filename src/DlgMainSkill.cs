/*
 * Drives the six skill buttons of the main combat HUD. Each slot's press, release and long-press
 * callbacks go to shared handlers keyed by SkillBtnID. Every Tick picks the normal or shaped
 * shortcut set, refreshes icons and effects, and folds or unfolds the group to follow the host
 * player's PrepareFighting flag. Pressing the Big slot outside combat runs a chain of checks
 * before entering combat, while other presses execute the bound shortcut. A press that passes its
 * checks then dismounts a mounted host. Fold and animation state are read from the Noraml1 button
 * alone, and a held Big slot repeats its press from Tick until release or hide.
 */
using UnityEngine;

public class DlgMainSkill : DlgChild
{
    /// <summary>
    /// Slot indexes into _btns. Count (6) bounds the loops, and OnInit indexes slots 0 to 5
    /// directly, so _btns needs at least six entries.
    /// </summary>
    public class SkillBtnID
    {
        public const int Big = 0;
        public const int Noraml1 = 1;
        public const int Noraml2 = 2;
        public const int Noraml3 = 3;
        public const int Noraml4 = 4;
        public const int Servant = 5;
        public const int Count = 6;
    }

    /// <summary>
    /// Selects which shortcut set the non-servant slots read; Tick recomputes it every frame from
    /// IsUsingShapedSkill.
    /// </summary>
    public class SkillBtnType
    {
        public const int NORMAL = 0;
        public const int SHAPE = 1;
    }

    /// <summary>
    /// Tween group ids handed to UEUITools for the unfold and fold animations; Reset rewinds the
    /// one matching the target pose.
    /// </summary>
    public const int UNFOLD_TWEEN_ID = 1;
    public const int FOLD_TWEEN_ID = 2;
    // Skill Btns
    public DlgButtonSkill[] _btns;
    /// <summary>
    /// Shown only while folded and while the host can mount (GetCanMountNum above zero), and hidden
    /// on unfold; see PlayAnim.
    /// </summary>
    public DlgButton MountBtn;

    /// <summary>
    /// Handed to each button's Init in OnInit.
    /// </summary>
    public string _activeCSkillEffectPath;

    private int mBtnType;

    private uint mLastClickTime;            // 记录上次点击时间
    /// <summary>
    /// Set by a long press on the Big slot and cleared by its release or by OnHide; while set, Tick
    /// re-sends the press every 355 ms measured from mLastClickTime.
    /// </summary>
    private bool mLongPress;
    /// <summary>
    /// Holds the slot Tick repeats: -1 until a long press sets it, and after that only ever
    /// SkillBtnID.Big.
    /// </summary>
    private int mLongPressBtnId;


    /// <summary>
    /// Hides every assigned button at creation; OnInit shows them again once callbacks are bound.
    /// </summary>
    public override void OnCreate()
    {
        base.OnCreate();

        // Hide all the buttons temporarily
        if (_btns != null)
        {
            for (int i = 0; i < _btns.Length; ++i)
            {
                if (_btns[i] != null)
                {
                    _btns[i].Show(false);
                }
            }
        }
    }

    public override void OnInit()
    {
        base.OnInit();


        // Slot i's press reaches OnPressSkillButton(i) through a per-slot wrapper. The servant
        // slot gets press and release handlers but no long-press handler.
        _btns[0].SetOnPressDownCallback(OnPressBigBtn);
        _btns[1].SetOnPressDownCallback(OnPressBtn1);
        _btns[2].SetOnPressDownCallback(OnPressBtn2);
        _btns[3].SetOnPressDownCallback(OnPressBtn3);
        _btns[4].SetOnPressDownCallback(OnPressBtn4);
        _btns[5].SetOnPressDownCallback(OnPressBtnServant);

        _btns[0].SetOnPressUpCallback(OnReleaseBigBtn);
        _btns[1].SetOnPressUpCallback(OnReleaseBtn1);
        _btns[2].SetOnPressUpCallback(OnReleaseBtn2);
        _btns[3].SetOnPressUpCallback(OnReleaseBtn3);
        _btns[4].SetOnPressUpCallback(OnReleaseBtn4);
        _btns[5].SetOnPressUpCallback(OnReleaseBtnServant);

        _btns[0].SetOnLongPressCallback(OnLongPressBigBtn);
        _btns[1].SetOnLongPressCallback(OnLongPressBtn1);
        _btns[2].SetOnLongPressCallback(OnLongPressBtn2);
        _btns[3].SetOnLongPressCallback(OnLongPressBtn3);
        _btns[4].SetOnLongPressCallback(OnLongPressBtn4);

        // Repeat state is cleared before the buttons appear, so a stale hold cannot fire.
        mBtnType = SkillBtnType.NORMAL;
        mLastClickTime = 0;
        mLongPress = false;
        mLongPressBtnId = -1;

        // Initial the btns
        for (int i = 0; i < _btns.Length; ++i)
        {
            if (_btns[i] != null)
            {
                _btns[i].Show();
                _btns[i].Init(_activeCSkillEffectPath);
            }
        }

        // Starts folded with no animation; the first Tick then tweens toward the host's
        // PrepareFighting state.
        Reset(false);
    }

    /// <summary>
    /// With withAnim, does nothing when already in the requested state or while a tween runs.
    /// Otherwise it snaps to the opposite pose and tweens to the requested one, so the animation
    /// starts from a known position. For example, when folded with isUnfold true, Reset(false)
    /// rewinds the fold tween and PlayAnim(true) plays the unfold tween. Without withAnim it snaps
    /// straight to the requested pose.
    /// </summary>
    public void Unfold(bool isUnfold, bool withAnim)
    {
        if (withAnim)
        {
            if (IsUnfold() != isUnfold && !IsPlaying())
            {
                Reset(!isUnfold);
                PlayAnim(isUnfold);
            }        
        }
        else 
        {
            Reset(isUnfold);
        }
    }

    /// <summary>
    /// Puts every slot in the final pose for isUnfold without animating and rewinds the matching
    /// tween; unfolding also hides MountBtn, while folding leaves it as is.
    /// </summary>
    private void Reset(bool isUnfold)
    {
        // Set btns to their original position
        if (isUnfold)
        {
            if (MountBtn != null)
            {
                MountBtn.Show(false);
            }
            UEUITools.ResetTween(this, UNFOLD_TWEEN_ID);          
            for (int i = 0; i < SkillBtnID.Count; ++i)
            {
                if (_btns[i] != null)
                {
                    _btns[i].ResetUnfold(true);
                }
            }
         }
         else
         {
            UEUITools.ResetTween(this, FOLD_TWEEN_ID);
            for (int i = 0; i < SkillBtnID.Count; ++i)
            {
                if (_btns[i] != null)
                {
                    _btns[i].ResetUnfold(false);
                }
            }
        }
   }

    /// <summary>
    /// mountNum is 0 when there is no host user. Starts the unfold or fold tween and returns true
    /// unless a tween is already running. MountBtn is hidden on unfold and shown on fold only when
    /// mountNum is above zero, and when nothing plays and mountNum is 0 it is hidden. Callers here
    /// ignore the result.
    /// </summary>
    private bool PlayAnim(bool isUnfold)
    {
        int mountNum = (UEGlobal.GetHostUser() == null ? 0 : UEGlobal.GetHostUser().HostMount.GetCanMountNum());
        if (isUnfold && !IsPlaying())
        {
            if(MountBtn != null && mountNum > 0)
            {
                MountBtn.Show(false);
            }
            UEUITools.PlayTween(this, UNFOLD_TWEEN_ID, true);
            return true;
        }
        else if(!isUnfold && !IsPlaying())
        {
            if(MountBtn != null && mountNum > 0)
            {
                MountBtn.Show(true);
            }
            UEUITools.PlayTween(this, FOLD_TWEEN_ID, true);
            return true;
        }
        else 
        {
            if (mountNum == 0 && MountBtn != null)
            {
                MountBtn.Show(false); 
            }
            return false;
        }
    }



    /// <summary>
    /// Clears the long-press repeat, so a hold whose release never arrived stops firing.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        mLongPress = false;
    }

    #region OnPress

    private void OnPressBigBtn()
    {
        OnPressSkillButton(SkillBtnID.Big);
    }
    private void OnPressBtn1()
    {
        OnPressSkillButton(SkillBtnID.Noraml1);
    }
    private void OnPressBtn2()
    {
        OnPressSkillButton(SkillBtnID.Noraml2);
    }
    private void OnPressBtn3()
    {
        OnPressSkillButton(SkillBtnID.Noraml3);
    }
    private void OnPressBtn4()
    {
        OnPressSkillButton(SkillBtnID.Noraml4);
    }

    private void OnPressBtnServant()
    {
        OnPressSkillButton(SkillBtnID.Servant);
    }

    #endregion

    #region OnRelease

    private void OnReleaseBigBtn()
    {
        OnReleaseSkillButton(SkillBtnID.Big);
    }
    private void OnReleaseBtn1()
    {
        OnReleaseSkillButton(SkillBtnID.Noraml1);
    }
    private void OnReleaseBtn2()
    {
        OnReleaseSkillButton(SkillBtnID.Noraml2);
    }
    private void OnReleaseBtn3()
    {
        OnReleaseSkillButton(SkillBtnID.Noraml3);
    }
    private void OnReleaseBtn4()
    {
        OnReleaseSkillButton(SkillBtnID.Noraml4);
    }

    private void OnReleaseBtnServant()
    {
        OnReleaseSkillButton(SkillBtnID.Servant);
    }



    #endregion

    #region OnLongPress

    private void OnLongPressBigBtn()
    {
        OnLongPressSkillBtn(SkillBtnID.Big);
    }
    private void OnLongPressBtn1()
    {
        OnLongPressSkillBtn(SkillBtnID.Noraml1);
    }
    private void OnLongPressBtn2()
    {
        OnLongPressSkillBtn(SkillBtnID.Noraml2);
    }
    private void OnLongPressBtn3()
    {
        OnLongPressSkillBtn(SkillBtnID.Noraml3);
    }
    private void OnLongPressBtn4()
    {
        OnLongPressSkillBtn(SkillBtnID.Noraml4);
    }
    #endregion

    private void OnLongPressSkillBtn(int quickIdx)
    {
        // Only the Big slot repeats; long presses on the other slots are ignored.
        if (quickIdx != SkillBtnID.Big) return;
        // Starting the clock here puts the first repeat 355 ms after the long press is detected.
        mLastClickTime = UETimeUtil.GetMilliSecond();
        mLongPressBtnId = quickIdx;
        mLongPress = true;
    }
    
    /// <summary>
    /// Release path shared by all slots. It clears the Big repeat before any check, so a release
    /// always stops it even when casting is blocked. Otherwise the bound shortcut gets
    /// ExecuteRelease, provided both the shortcut and the host user skill exist.
    /// </summary>
    protected void OnReleaseSkillButton(int skillBtnId)
    {
        if(skillBtnId == SkillBtnID.Big)
            mLongPress = false;

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || !hostPlayer.CheckCanCastSkill(true)) return;

        if (skillBtnId < 0 && skillBtnId >= _btns.Length)
        {
            return;
        }

        DlgButtonSkill btn = _btns[skillBtnId];

        // On release a locked button only hides the notice its press showed.
        if (btn.IsLock)
        {
            btn.ShowNotice(false);
            return;
        }

        UEShortcut sc = btn.GetShortcut();
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        if (sc == null || userSkill == null) return;

        sc.ExecuteRelease();
    }

    /// <summary>
    /// Press path shared by all slots and by the Tick repeat. Big pressed outside PrepareFighting
    /// tries to enter combat; any other slot, or Big while already in combat, executes the bound
    /// shortcut.
    /// </summary>
    protected void OnPressSkillButton(int skillBtnId)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || !hostPlayer.CheckCanCastSkill(true)) return;

        if (skillBtnId < 0 && skillBtnId >= _btns.Length)
        {
            return;
        }

        DlgButtonSkill btn = _btns[skillBtnId];

        // A locked button blocks the press only when the host has no ChangedEntity; with one, the
        // locked slot still executes.
        if (hostPlayer.ChangedEntity == null && btn.IsLock)
        {
            btn.ShowNotice(true);
            return;
        }


        // The counter is reset and unpaused before the checks, so even a refused attempt restarts
        // it. Each failed check shows its message and returns, which also skips the dismount
        // below.
        if (skillBtnId == SkillBtnID.Big && !hostPlayer.PrepareFighting)
        {
            hostPlayer.CntPrepareFighting.Reset(false);
            hostPlayer.CntPrepareFighting.pause = false;
            if (UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == 4)//荒古战场不能主动战斗
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_HERE"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
            if (hostPlayer.GetWeaponID(true) == 0)
            {
                
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_NO_WEAPON"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
            if (hostPlayer.BindMode != 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_WHEN_HUG"), DlgTipMan.MessageType.ERROR, false);
                return;
            }

            if (hostPlayer.isRidingMultiMountWithOther())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_WHEN_MULTI_MOUNT"), DlgTipMan.MessageType.ERROR, false);
                return;
            }

            //在房屋中不一键进入战斗
            if (UEGlobal.GetHomelandMan() != null &&
                UEGlobal.GetHomelandMan().IsInHomeInstance())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_IN_HOME"), DlgTipMan.MessageType.ERROR, false);
                return;
            }

            //在家园地图下也不能一键进入战斗
            if (UEGlobal.GetHomelandMan() != null &&
                UEGlobal.GetHomelandMan().IsCurrentInHomeMap())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_IN_HOME_LAND"), DlgTipMan.MessageType.ERROR, false);
                return;
            }

            hostPlayer.EnterPrepareFighting();
        }
        else
        {
            UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
            // Using a skill restarts both combat counters before the shortcut runs.
            hostPlayer.CntPrepareFighting.Reset(false);
            hostPlayer.CntOutOfFighting.Reset(false);
            UEShortcut sc = btn.GetShortcut();
            if (sc == null || userSkill == null)
                return;

            sc.Execute(true, true);
        }

        //  Take off the mount when you are in fighting.
        if (hostPlayer.MountID > 0)
        {
            // Requests mount 0 with the current MountID; this runs only when the press was not
            // refused above.
            UEHostMount mHostMount = UEGlobal.GetHostMount();
            if (mHostMount != null)
            {
                mHostMount.RequestMount(0, (int)hostPlayer.MountID);
            }
        }
    }


    /// <summary>
    /// Runs every frame. It picks the shortcut set, fires the Big repeat, and refreshes icons
    /// before fold state, so the effect flag sees the tween state from before this frame's Unfold
    /// call.
    /// </summary>
    protected override void Tick()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
       
        // mBtnType keeps its previous value when there is no host player.
        if (hostPlayer != null)
        {
            if (hostPlayer.IsUsingShapedSkill())
            {
                mBtnType = SkillBtnType.SHAPE;
            }
            else
            {
                mBtnType = SkillBtnType.NORMAL;
            }
        }
        // Fires once at least 355 ms have passed. With a long press at 1000 ms, presses come at
        // Ticks at or after 1355, then about 355 ms after each one, since every firing restarts
        // the clock.
        if (mLongPress && UETimeUtil.GetMilliSecond() - mLastClickTime >= 355)
        {
            OnPressSkillButton(mLongPressBtnId);
            mLastClickTime = UETimeUtil.GetMilliSecond();
        }

        UpdateSkillBtns();
        UpdateSkillBtnState();
    }

    /// <summary>
    /// Tick calls this with animation, so the group tweens whenever PrepareFighting changes;
    /// forceReset snaps instead. Once no tween runs, button alpha is reapplied for the current
    /// pose.
    /// </summary>
    public void UpdateSkillBtnState(bool forceReset = false)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            if (forceReset == true)
            {
                this.Unfold(hostPlayer.PrepareFighting, false);
            }
            else
            {
                this.Unfold(hostPlayer.PrepareFighting, true);
            }
        }
        if (!IsPlaying())
        {
            MakeSureBtnsAlpha(IsUnfold());
        }
    }

    /// <summary>
    /// 更新按钮图标等信息
    /// </summary>
    private void UpdateSkillBtns()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if(hostPlayer == null)
            return;

        long curSelTargetId = hostPlayer.GetSelTarget();
        // Effects show only in combat and never during a fold or unfold tween.
        bool bShowEffect = !IsPlaying() && hostPlayer.PrepareFighting == true;

        // Slots past the end of _btns, null or hidden are skipped, so a short array leaves later
        // slots untouched.
        for (int i = 0; i < SkillBtnID.Count; i++)
        {
            if (_btns == null
                || i >= _btns.Length)
            {
                continue;
            }

            DlgButtonSkill btn = _btns[i];
            if (btn == null || !btn.IsShow())
                continue;

            if (i >= 0 && i < SkillBtnID.Count)
            {
                UEShortcutSkill sc = null;
                DlgButtonSkill.IconState iconState = DlgButtonSkill.IconState.NONE;
                // The servant slot ignores mBtnType and always uses the servant shortcut with
                // SHOW_ALL.
                if (i == SkillBtnID.Servant)// btn 服务者快捷键单独处理
                {
                    // 服务者快捷设置
                    sc = UEShortcutMan.Get().GetServantShortCut();
                    iconState = DlgButtonSkill.IconState.SHOW_ALL;
                }
                else if (mBtnType == SkillBtnType.NORMAL)
                {
                    // 普通状态下的技能快捷键
                    UEShortcutSet qsSet = UEShortcutMan.Get().GetNormalSCSet();
                    sc = qsSet == null ? null : qsSet.GetShortcut(i, false) as UEShortcutSkill;
                    iconState = DlgButtonSkill.IconState.SHOW_ALL;
                }
                else if (mBtnType == SkillBtnType.SHAPE)
                {
                    // 变身状态下的技能快捷键
                    UEShortcutSet qsSet = UEShortcutMan.Get().GetChangedSCSet();
                    // In shaped mode the same slot index reads the changed set and uses NO_LOCKED.
                    // A missing set or a non-skill shortcut yields null, which SetShortcut
                    // receives as is.
                    sc = qsSet == null ? null : qsSet.GetShortcut(i, false) as UEShortcutSkill;
                    iconState = DlgButtonSkill.IconState.NO_LOCKED;
                }
                btn.SetBtnID(i);
                btn.SetShortcut(sc);
                btn.UpdateShortcutIcon(iconState);
                // The effect shows only for a present shortcut whose current skill is not the
                // default one.
                btn.SetBtnEffectVisible(bShowEffect && sc != null && !sc.IsCurrentSkillDefault());
             }
        }
    }


    /// <summary>
    /// The whole group's fold state is read from the Noraml1 button; the result is false when that
    /// slot is absent.
    /// </summary>
    private bool IsUnfold()
    {
        if (SkillBtnID.Noraml1 < _btns.Length
            && _btns[SkillBtnID.Noraml1] != null
            && _btns[SkillBtnID.Noraml1].IsUnfold())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The whole group's tween state is read from the Noraml1 button, the same one IsUnfold uses.
    /// </summary>
    private bool IsPlaying()
    {
        if (SkillBtnID.Noraml1 < _btns.Length
                   && _btns[SkillBtnID.Noraml1] != null
                   && _btns[SkillBtnID.Noraml1].IsPlaying())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies the alpha for the given pose to every present slot.
    /// </summary>
    private void MakeSureBtnsAlpha(bool isUnfold)
    {
        for (int i = 0; i < SkillBtnID.Count; ++i)
        {
            if (_btns == null
               || i >= _btns.Length
               || _btns[i] == null)
            {
                continue;
            }
            _btns[i].ResetAlpha(isUnfold);
        }
   
    }
}
