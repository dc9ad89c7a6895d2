/*
 * Drives the top-level panel for one cultivation entry. SetInfo stores the info and, when it is
 * non-null, refreshes the model viewport and chooses which sub-panel is visible. The state picks
 * the lock child, the upgrade child (also used at Max) or the break child. Each child is fetched
 * from the UI manager and given the same info. The last refreshed state is remembered, so the
 * break effect turns on only when entering Break and off only when leaving it, not on every
 * refresh. Server results are forwarded through UpgradeRe to the upgrade child, and BreakRe plays
 * a tween only when a break fails.
 */
using UnityEngine;

public class DlgCommonCultivateInfo : DlgChild
{
    public DlgChild LockNode;
    public DlgChild UpgradeNode;
    public DlgChild BreakNode;
    public DlgContainer BreakEffectNode;

    /// <summary>
    /// Indexed by the numeric value of VIEWPORTTYPE, one slot per type. Null slots are skipped, and
    /// a type outside 0 to 5 shows no viewport.
    /// </summary>
    public DlgObject[] ViewPorts = new DlgObject[6];

    UECultivateInfo mCultivateInfo;
    /// <summary>
    /// State of the previous refresh; RefreshPanelState compares it with the new state to detect
    /// transitions into and out of Break.
    /// </summary>
    UECultivateInfo.CultivateState mCurState;

    int mBreakFailTweenGroup = 11;

    /// <summary>
    /// 刷新整个界面
    /// </summary>
    /// <param name="info"></param>
    public void SetInfo(UECultivateInfo info)
    {
        // The field is assigned before the null check, so a null call drops the stored info but
        // leaves the current display untouched.
        mCultivateInfo = info;

        if (info == null)
        {
            return;
        }
        RefreshView();
    }

    void RefreshView()
    {
        // ShowViewPort reads ids, scale and offset from mCultivateInfo, so it needs the info
        // stored by SetInfo.
        UECultivateInfo.VIEWPORTTYPE type = mCultivateInfo.GetViewPortType();
        ShowViewPort(type);

        RefreshPanelState(mCultivateInfo.StateType);
    }



    //根据状态刷新显示不同的面板
    void RefreshPanelState(UECultivateInfo.CultivateState state)
    {

        if (LockNode != null)
        {
            LockNode.Show(state == UECultivateInfo.CultivateState.Lock);
        }

        if (UpgradeNode != null)
        {
            // Max has no panel of its own; it reuses the upgrade panel.
            UpgradeNode.Show(state == UECultivateInfo.CultivateState.Upgrade || state == UECultivateInfo.CultivateState.Max);
        }

        if (BreakNode != null)
        {
            BreakNode.Show(state == UECultivateInfo.CultivateState.Break);
        }


        switch(state)
        {
            case UECultivateInfo.CultivateState.Lock:
                {
                    RefreshLockView();
                }
                break;
            case UECultivateInfo.CultivateState.Upgrade:
            case UECultivateInfo.CultivateState.Max:
                {
                    RefreshUpgradeView();
                }
                break;
            case UECultivateInfo.CultivateState.Break:
                {
                    RefreshBreakView();
                }
                break;
        }

        // For example, going from Break to Upgrade plays the effect backward and hides
        // BreakEffectNode, and going from Upgrade to Break plays it forward. Staying in Break
        // across refreshes does neither.
        if (mCurState != state)
        {
            if (mCurState ==UECultivateInfo.CultivateState.Break)
            {
                PlayerEffect(false);
            }

            if (state == UECultivateInfo.CultivateState.Break)
            {
                PlayerEffect(true);
            }
            mCurState = state;
        }

    }
    //刷新解锁面板
    void RefreshLockView()
    {
        DlgCommonCultivateLockChild dlgLock = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateLockChild>();
        if (dlgLock!=null)
        { 
            dlgLock.ResetCultivateInfo(mCultivateInfo);
        }
    }

    //刷新升级面板
    void RefreshUpgradeView()
    {
        DlgCommonCultivateUpgradeChild dlgUpgrade = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateUpgradeChild>();
        if (dlgUpgrade != null)
        {
            dlgUpgrade.ResetCultivateInfo(mCultivateInfo);
        }
    }

    //刷新突破面板
    void RefreshBreakView()
    {
        DlgCommonCultivateBreakChild dlgBreak = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateBreakChild>();
        if (dlgBreak != null)
        {
            dlgBreak.ResetCultivateInfo(mCultivateInfo);
        }
    }


    //播放突破效果
    void PlayerEffect(bool forward)
    {
        // The same tween group plays forward to show the effect and backward to remove it.
        UEUITools.PlayTween(this, 9, forward);
        if (BreakEffectNode!=null)
        {
            BreakEffectNode.Show(forward);
        }
    }


    //显示模型和效果
    void ShowViewPort(UECultivateInfo.VIEWPORTTYPE type)
    {
        // Every slot is hidden first, so only the slot for the current type stays visible after
        // the type changes.
        for (int i = 0; i < ViewPorts.Length; ++i)
        {
            if (ViewPorts[i] != null)
            {
                ViewPorts[i].Show(false);
            }
        }
        // Checks the range so that an enum value with no matching slot does not index past the
        // array.
        if ((int)type >= 0 && (int)type < ViewPorts.Length)
        {
            ViewPorts[(int)type].Show(true);
        }

        // Read once and passed to the model viewports (wing, mount, servant, skin). The weapon and
        // title previews do not use them.
        float scale = mCultivateInfo.GetScale();
        float yOffSet = mCultivateInfo.GetYOffSet();

        switch (type)
        {
            case UECultivateInfo.VIEWPORTTYPE.WING:
                // The "as" cast yields null when the slot is empty or holds another component, and
                // the case then does nothing.
                DlgWingViewPort wingViewPort = ViewPorts[(int)type] as DlgWingViewPort;
                if (wingViewPort != null)
                {
                        wingViewPort.SetWingID(mCultivateInfo.GetWingID(),scale,yOffSet);
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.MOUNT:
                DlgMountViewPort mountViewPort = ViewPorts[(int)type] as DlgMountViewPort;
                if (mountViewPort != null)
                {
                    mountViewPort.SetMountID(mCultivateInfo.GetMountID(),scale,yOffSet);
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.SERVANT:
                DlgDemoNPC servantVieport = ViewPorts[(int)type] as DlgDemoNPC;
                if (servantVieport != null)
                {
                        servantVieport.SetServantId(mCultivateInfo.GetServantID(),scale,yOffSet);
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.SKIN:
                DlgSkinDemoPlayer skinViewPort = ViewPorts[(int)type] as DlgSkinDemoPlayer;
                if (skinViewPort != null)
                {
                    skinViewPort.SetSkinId((uint)mCultivateInfo.GetSkinID(),scale,yOffSet);

                    // The host player's gender is applied after the skin is set, and only when a
                    // host player exists.
                    if (UEGlobal.GetHostPlayer() != null)
                    {
                        skinViewPort.ChangeGender(UEGlobal.GetHostPlayer().Gender);
                    }
                    //切换genderID
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.WEAPON:
                DlgWeaponPreivew weaponViewPort = ViewPorts[(int)type] as DlgWeaponPreivew;
                if (weaponViewPort != null)
                {
                    weaponViewPort.RefreshUIByWeapon((uint)mCultivateInfo.GetWeaponID(),mCultivateInfo.GetWeaponEffectLv());
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.TITLE:
                DlgAdventureNameCell titleViewPort = ViewPorts[(int)type] as DlgAdventureNameCell;
                if (titleViewPort != null)
                {
                    titleViewPort.Init(UETitleMan.Get().getTitleInfo(mCultivateInfo.GetTitleId()));
                }
                break;


        }

    }

    /// <summary>
    /// Forwards the upgrade result unchanged to the upgrade child, and does nothing when that child
    /// cannot be found.
    /// </summary>
    public void UpgradeRe(uint stroage,uint cultivateId,int index)
    {
        DlgCommonCultivateUpgradeChild dlgUpgrade = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateUpgradeChild>();
        if (dlgUpgrade != null)
        {
            dlgUpgrade.CultivateUpgradeRe(stroage, cultivateId, index);
        }
    }

    public void BreakRe(bool success)
    {
        // A successful break needs no action here; only a failure plays the tween group held in
        // mBreakFailTweenGroup.
        if (!success)
        {

            UEUITools.PlayTween(this, mBreakFailTweenGroup);

        }


    }



}
