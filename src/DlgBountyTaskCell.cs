/*
 * Renders one bounty task row in DlgBountyTask's scroll view. Init stores the shared InnerParam
 * and the parent's two callbacks, wires the wipeout buttons and calls RefreshData. RefreshData
 * clears the row through ResetData, then takes quality and target from one of three sources: the
 * active task, the task template for a fake task, or the bounty finish state for a real task that
 * is no longer active. From those it sets the quality letter and colours, the VIP bonus for S
 * quality, the background texture, the reward experience and the target text. ShowWipeoutBtn picks
 * a wipeout button by VIP level and held item count, and each button sends a wipeout request after
 * a yes/no box.
 */
using UnityEngine;
using BelraVex;
using System;
using System.Collections.Generic;

/// <summary>
/// 悬赏任务的cell
/// </summary>
public class DlgBountyTaskCell : DlgScrollCell
{
    //客户端实时数据
    //scroll view 显示的对象，数据通过initParam告知
    //是个引用对象赋值也走引用
    DlgBountyTask.InnerParam _data;

    #region UI对象
    public UILabel _qualityText;
    public UILabel _qualityBackText;

    public UITexture _bgIcon;

    public UILabel _targetQualityDes;

    public UILabel _targetName;
    public UILabel _targetDes;
    public UILabel _rewardExp;

    public DlgButton _infoBtn;
    public DlgButton _getRewardBtn;

    public DlgButton WipeoutBtn;
    public DlgButton WipeoutItemBtn;
    public UILabel WipeoutItemCostLabel;
    public UILabel WipeoutCostLabel;

    public UILabel _doneLabel;
    public UILabel _doingLabel;

    public Color _colorD;
    public Color _colorC;
    public Color _colorB;
    public Color _colorA;
    public Color _colorS;

    /// <summary>
    /// Text colour per quality letter. The back label reuses the same RGB with _textBackAlpha as
    /// alpha.
    /// </summary>
    public Color _textColorD;
    public Color _textColorC;
    public Color _textColorB;
    public Color _textColorA;
    public Color _textColorS;

    public float _textBackAlpha = 0.5f;

    /// <summary>
    /// vip
    /// </summary>
    public UISprite _vipIcon;
    public UILabel _vipExpAddLabel;

    #endregion

    #region 回调

    /// <summary>
    /// Supplied by the parent in Init and cleared in OnDestroy.
    /// </summary>
    System.Action<DlgBountyTask.InnerParam> _getAwardCallBack;
    System.Action<DlgBountyTask.InnerParam> _moreInfoCallBack;
    #endregion

    #region 生命周期
    public void Init(int index, DlgBountyTask.InnerParam data, System.Action<DlgBountyTask.InnerParam> moreInfoCallBack, System.Action<DlgBountyTask.InnerParam> getAwardCallBack)
    {
        Index = index;
        _data = data;
        _moreInfoCallBack = moreInfoCallBack;
        _getAwardCallBack = getAwardCallBack;

        // Fills the row before the wipeout buttons are wired.
        RefreshData();

        if (WipeoutBtn != null)
        {
            WipeoutBtn.SetOnClickCallback(WipeoutBtnOnClick);
        }
        
        if (WipeoutItemBtn != null)
        {
            WipeoutItemBtn.SetOnClickCallback(WipeoutItemBtnOnClick);
        }

        // Shows the configured cash cost on the cash wipeout button.
        if (WipeoutCostLabel != null && UEDataUtil.GetSpecialIDConfig() != null)
        {
            WipeoutCostLabel.text = UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_cash.ToString();
        }
    }
    #endregion

    void WipeoutBtnOnClick()
    {
        if (UEGlobal.GetHostTreasure() != null && UEDataUtil.GetSpecialIDConfig() != null && _data != null)
        {
            long rDecMony = 0;
            // The yes/no box appears only when this cash check passes; otherwise the click does
            // nothing.
            if (UEGlobal.GetHostTreasure().CheckCash((uint)UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_cash, ref rDecMony, true, true) == true)
            {
                // The task id is passed as the box's first info value, so CallbackBuy receives it
                // as info1.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO,
                    string.Format(UEGlobal.GetString("WIPEOUT_BOUNTY_COST_CASH"), UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_cash),
                    string.Empty, CallbackBuy, _data.taskID);
            }
        }
    }

    void CallbackBuy(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK && _data != null)
        {
            // Unboxes info1 back to the task id and sends a wipeout request for it.
            UEC2SCmd.UEGSC2STaskNotify((uint)UE_CL_TSTYLE.TS_WIPEOUT, (uint)info1);
        }
    }

    void WipeoutItemBtnOnClick()
    {
        if (UEGlobal.GetHostTreasure() != null && UEDataUtil.GetSpecialIDConfig() != null && _data != null)
        {
            // This is -1 when the user or config is missing, in which case any held count passes
            // the comparison below.
            int rDecItemNum = GetHostItemWipeOutNum();
            int hostHoldNum = UEGlobal.GetHostPackSet().GetItemNum((uint)UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_item_id, true);

            string itemName = null;
            UEIvtrItem itemInfo = UEDataUtil.GetIvrtInfo((uint)UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_item_id);
            if (itemInfo != null)
            {
                // itemName stays null when the item has no inventory info.
                itemName = itemInfo.Name;
            }
            // The box appears only when the player holds at least the required item count.
            if (hostHoldNum >= rDecItemNum)
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO,
                    string.Format(UEGlobal.GetString("WIPEOUT_BOUNTY_COST_ITEM"), rDecItemNum, itemName),
                    string.Empty, CallbackItemBuy, _data.taskID);
            }
        }
    }
    void CallbackItemBuy(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK && _data != null)
        {
            // Same request as CallbackBuy; only the confirmation text differed.
            UEC2SCmd.UEGSC2STaskNotify((uint)UE_CL_TSTYLE.TS_WIPEOUT, (uint)info1);
        }
    }

    //更新显示界面
    public void RefreshData()
    {
        // Clears the row first, so a reused cell never keeps the previous task's buttons or
        // labels.
        ResetData();

        //显示逻辑对象为null
        if (_data == null)
        {
            return;
        }

        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
        {
            return;
        }

        UETaskMan templateMan = UEGlobal.GetTaskMan();
        if (templateMan == null)
        {
            return;
        }

        uint qualityStyle = 0;
        //任务的子目标id
        uint targetIndex = 0;
        UETaskDef.UETask.TaskTarget targetTemplate = null;

        //假任务
        bool matchTraceTaskID = false;
        // Marks whether this row's task is the one the task manager is currently tracing.
        if (taskMan.GetTraceTaskID() == _data.taskID)
        {
            matchTraceTaskID = true;
        }
        // Handles a fake task that is neither complete nor ready to claim. Later branches can
        // still add the reward button or the done label.
        if (_data.isFake == true && taskMan.IsTaskComplete(_data.taskID) == false && taskMan.CanGetTaskAward(_data.taskID) == false)
        {
            ShowWipeoutBtn(false);
            // A fake task counts as open once its condition task is complete.
            bool isTaskFakeOpen = taskMan.IsTaskComplete(_data.conditionTaskID);

            //如果是假的，提示字显示进行中
            if (isTaskFakeOpen)
            {
                // The traced task shows the in-progress label; any other open task gets a working
                // info button.
                if (matchTraceTaskID)
                {
                    _doingLabel.alpha = 1;
                }
                else
                {
                    _infoBtn.Show();
                    _infoBtn.SetOnClickCallback(OnClickMoreInfo);
                    
                }
            }
            else
            {
                // A locked fake task gets a grayed info button that only shows a notice.
                _infoBtn.Show();
                _infoBtn.SetGray(true);
                _infoBtn.SetOnClickCallback(OnClickFakeMoreInfo);
            }
            ShowWipeoutBtn(false);
        }


        // From here quality and target come from the active task, the fake task's template, or the
        // finish state, in that order.
        UETaskDef.ActiveTask activeTask = taskMan.GetActiveTaskByID(_data.taskID);
        //当前进行的任务 和 结束的任务
        //是否有已经接了的任务
        if (activeTask != null)
        {
            //未完成

            //-- 已经接了,可能启用
            qualityStyle = (uint)activeTask.quality;
            targetIndex = 0;

            if (_data.isFake == true)
            {
                //如果是假的悬赏任务,需要在任务模板中获取任务目标
                //假任务的目标index是0
                targetTemplate = activeTask.taskTemp.taskTargets[0];

                if (taskMan.CanGetTaskAward(_data.taskID) == true)
                {
                    _getRewardBtn.Show();
                    _getRewardBtn.SetOnClickCallback(OnClickGetAward);
                }
                ShowWipeoutBtn(false);
            }
            else
            {
                //进行中
                targetIndex = activeTask.subTargetIDList[0];
                
                if (taskMan.CanGetTaskAward(_data.taskID))
                {
                    _getRewardBtn.Show();
                    _getRewardBtn.SetOnClickCallback(OnClickGetAward);
                    ShowWipeoutBtn(false);
                }
                else
                {
                    //显示扫荡按钮
                    ShowWipeoutBtn(true);
                    //今日是否进行中
                    if(matchTraceTaskID)
                    {
                        _doingLabel.alpha = 1;
                    }
                    else
                    {
                        _infoBtn.Show();
                        _infoBtn.SetOnClickCallback(OnClickMoreInfo);
                    }
                }
            }
        }
        else if (_data.isFake == true)
        {
            //假任务没有进行直接找模板
            UETaskDef.UETask taskTemplate = templateMan.GetTaskTempByID(_data.taskID);
            if (taskTemplate != null)
            {
                qualityStyle = (uint)taskTemplate.taskQuality;
                
                targetIndex = 0;

                targetTemplate = taskTemplate.taskTargets[(int)targetIndex];

                //已完成任务，和可以结束任务上边已经处理
                if (taskMan.IsTaskComplete(_data.taskID))
                {
                    // Marks a completed fake task that is no longer active as done.
                    _doneLabel.alpha = 1;
                }

            }
            ShowWipeoutBtn(false);
        }
        else
        {
            //没进行去finishState里面找数据
            UETaskDef.BountyFinishState CompleteTaskInfo = taskMan.GetBountyFinishState(_data.taskID);
            if (CompleteTaskInfo == null)
            {
                UELogMan.LogError("do not have bounty task, id = " + _data.taskID + " and this bounty task is not finished!");
            }
            else
            {
                qualityStyle = CompleteTaskInfo.quality;
                targetIndex = CompleteTaskInfo.subTargetIndex;

                _doneLabel.alpha = 1;
            }
        }

        //设置通用属性
        bool isQualityS = false;
        // Values outside D to S match no case. _qualityText then stays empty from ResetData, and
        // _qualityBackText, which ResetData does not clear, keeps its previous text.
        UETaskDef.TaskQuality quality = (UETaskDef.TaskQuality)qualityStyle;
        switch (quality)
        {
            case UETaskDef.TaskQuality.D:
                _qualityText.text = "D";
                _qualityBackText.text = "D";
                _qualityText.color = _textColorD;
                // Same RGB as the front text with alpha _textBackAlpha, e.g. 0.5.
                _qualityBackText.color = new Color(_textColorD.r, _textColorD.g, _textColorD.b, _textBackAlpha);
                break;

            case UETaskDef.TaskQuality.C:
                _qualityText.text = "C";
                _qualityBackText.text = "C";
                _qualityText.color = _textColorC;
                _qualityBackText.color = new Color(_textColorC.r, _textColorC.g, _textColorC.b, _textBackAlpha);
                break;

            case UETaskDef.TaskQuality.B:
                _qualityText.text = "B";
                _qualityBackText.text = "B";
                _qualityText.color = _textColorB;
                _qualityBackText.color = new Color(_textColorB.r, _textColorB.g, _textColorB.b, _textBackAlpha);
                break;

            case UETaskDef.TaskQuality.A:
                _qualityText.text = "A";
                _qualityBackText.text = "A";
                _qualityText.color = _textColorA;
                _qualityBackText.color = new Color(_textColorA.r, _textColorA.g, _textColorA.b, _textBackAlpha);
                break;

            case UETaskDef.TaskQuality.S:
                _qualityText.text = "S";
                _qualityBackText.text = "S";
                _qualityText.color = _textColorS;
                _qualityBackText.color = new Color(_textColorS.r, _textColorS.g, _textColorS.b, _textBackAlpha);
                isQualityS = true;
                break;
        }

        // Falls back to level 0 when no VIP info exists.
        int vipLevel = UEGlobal.GetVipInfo() == null ? 0 : UEGlobal.GetVipInfo().VipLevel;
        if (_vipIcon != null && _vipExpAddLabel != null)
        {
            // The VIP experience bonus is shown only on S-quality rows.
            if (isQualityS)
            {
                _vipExpAddLabel.active = true;
                _vipIcon.active = true;
                _vipExpAddLabel.text = UEHostVip.GetShowExpString(UEHostVip.EXP_RATIO.BOUNTY_EXP_RATIO);
                // If the player's own VIP level gives a bonus, its icon is shown normally.
                // Otherwise the first level that gives one is shown grayed.
                if (UEHostVip.IsMyVipHaveExpAddtion(UEHostVip.EXP_RATIO.BOUNTY_EXP_RATIO))
                {
                    //当前vip有经验加成
                    UEUITools.SetSpriteName(_vipIcon, UEHostVip.GetVipIconName(vipLevel));
                    _vipIcon.SetGray(false);
                    _vipExpAddLabel.SetGray(false);
                }
                else
                {
                    UEUITools.SetSpriteName(_vipIcon, UEHostVip.GetVipIconName(UEHostVip.GetFirstExpHaveAddition(UEHostVip.EXP_RATIO.BOUNTY_EXP_RATIO)));
                    _vipIcon.SetGray(true);
                    _vipExpAddLabel.SetGray(true);
                }
            }
            else
            {
                _vipExpAddLabel.active = false;
                _vipIcon.active = false;
            }     
        }

        //获取假悬赏任务的图片需要特殊处理
        if (_data.isFake == false)
        {
            // Only the real-task path fills targetTemplate here, from the bounty target with that
            // index.
            targetTemplate = templateMan.GetBountyTarget((int)targetIndex);

            //悬赏模板获取背景大图
            Dictionary<int, UIDataBase> targetInfoDic = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.BountyTaskTarget);
            // The background comes from UI data keyed by target index; a missing key leaves the
            // texture unchanged.
            if (targetInfoDic != null && targetInfoDic.ContainsKey((int)targetIndex))
            {
                UIDataBountyTaskTarget t = targetInfoDic[(int)targetIndex] as UIDataBountyTaskTarget;
                if (t != null)
                {
                    _bgIcon.mainTexture = UIUtility.LoadDungeonSprite(t.bgIcon);
                }
            }
        }
        else
        {
            // Fake tasks carry their own background name from Refresh's fake-task data.
            _bgIcon.mainTexture = UIUtility.LoadDungeonSprite(_data.bgIcon);
        }

        if (targetTemplate != null)
        {
            //获取任务经验值需要
            UETaskDef.UETask taskTemplate = templateMan.GetTaskTempByID(_data.taskID);

            _targetQualityDes.text = targetTemplate.level.ToString();

            if (taskTemplate != null)
            {
                if (_data.isFake == false)
                {
                    //经验是取得任务难度系数*品质系数
                    long expPoint = (long)(taskTemplate.GetExpAwardPoint() * UETaskDef.GetBountyTaskExpFactor(quality) * (2.5f + targetTemplate.level * 1.6f));
                    _rewardExp.text = expPoint.ToString();
                }
                else
                {
                    //假的悬赏任务获得的经验就是任务经验
                    _rewardExp.text = taskTemplate.GetExpAwardPoint().ToString();
                }
            }
            string targetStr = templateMan.GetTaskDesStringByID(targetTemplate.descriptID);
            // The description must split on '&' into exactly two parts, name and description.
            // Otherwise an error is logged and both labels stay empty.
            string[] targetStrArray = targetStr.Split('&');
            if (targetStrArray.Length != 2)
            {
                UELogMan.LogError("bounty task des error! target index = " + targetIndex);
            }
            else
            {
                _targetName.text = targetStrArray[0];
                _targetDes.text = targetStrArray[1];
            }
        }
        else
        {
            // Reached for an unknown finish state or a missing template, leaving the text fields
            // blank.
            UELogMan.LogError("bounty task error! can not find target, index = " + targetIndex + " is fake: " + _data.isFake);
        }
    }

    /// <summary>
    /// Hides every conditional control, so RefreshData only turns on what applies to the current
    /// task.
    /// </summary>
    void ResetData()
    {
        _qualityText.text = string.Empty;
        _targetQualityDes.text = string.Empty;
        _targetName.text = string.Empty;
        _targetDes.text = string.Empty;
        _rewardExp.text = string.Empty;
        _infoBtn.SetGray(false);
        _infoBtn.Hide();
        _getRewardBtn.Hide();
        _doingLabel.alpha = 0;
        _doneLabel.alpha = 0;
        ShowWipeoutBtn(false);
    }

    /// <summary>
    /// Handler for a locked fake task; it only shows a notice.
    /// </summary>
    void OnClickFakeMoreInfo()
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_FAKE_CONDITION_NOTIFY"), DlgTipMan.MessageType.ERROR);
    }

    void OnClickMoreInfo()
    {
        if (_data == null)
        {
            return;
        }

        // Hands the shared row object to the parent's handler.
        if (_moreInfoCallBack != null)
        {
            _moreInfoCallBack(_data);
        }
    }

    void OnClickGetAward()
    {
        if (_data == null)
        {
            return;
        }

        if (_getAwardCallBack != null)
        {
            _getAwardCallBack(_data);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Drops the parent's delegates when the cell is destroyed.
        _getAwardCallBack = null;
        _moreInfoCallBack = null;
    }

    /// <summary>
    /// Does nothing without WipeoutBtn. Below the minimum VIP level, only the item button can show,
    /// and only with at least itemNoVip items; otherwise both are hidden. At or above that level,
    /// the item button shows with at least itemVip items, else the bind-cash button, e.g. itemVip 2
    /// with 1 held gives the cash button.
    /// </summary>
    private void ShowWipeoutBtn(bool isShow)
    {
        if (WipeoutBtn != null)
        {
            if (isShow)
            {
                UEHostUser user = UEGlobal.GetHostUser();
                // If the user or config is missing, the buttons keep their current state, which
                // RefreshData has already hidden.
                if (user != null && UEDataUtil.GetSpecialIDConfig() != null)
                {
                    int hostHoldNum = UEGlobal.GetHostPackSet().GetItemNum((uint)UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_item_id, true);
                    int itemNoVip = UEDataUtil.GetSpecialIDConfig().wipeout_bounty_swap_item_novip;
                    int itemVip = UEDataUtil.GetSpecialIDConfig().wipeout_bounty_swap_item_vip;
                    if (user.VipInfo.VipLevel < UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_min_vip_level)
                    {
                        if (hostHoldNum < itemNoVip)
                        {
                            ShowWiptoutBtnInternal(false, true, 0);
                        }
                        else
                        {
                            ShowWiptoutBtnInternal(true, false, itemNoVip);
                        }
                    }
                    else
                    {
                        if (hostHoldNum < itemVip)
                        {
                            //消耗绑钻
                            ShowWiptoutBtnInternal(true, true, 0);
                        }
                        else
                        {
                            //消耗道具 itemVip个
                            ShowWiptoutBtnInternal(true, false, itemVip);
                        }
                    }
                }
            }
            else
            {
                ShowWiptoutBtnInternal(false, true, 0);
            }
        }
    }

    /// <summary>
    /// Needs all four references. isBindCash picks which of the two buttons shows, and itemNum is
    /// written only for the item button.
    /// </summary>
    private void ShowWiptoutBtnInternal(bool isShow, bool isBindCash = true, int itemNum = 0)
    {
        if (WipeoutBtn == null || WipeoutItemBtn == null || WipeoutItemCostLabel == null || WipeoutCostLabel == null)
        {
            return;
        }

        if (isShow)
        {
            if (isBindCash)
            {
                WipeoutBtn.Show();
                WipeoutItemBtn.Show(false);
            }
            else
            {
                WipeoutBtn.Show(false);
                WipeoutItemBtn.Show();
                WipeoutItemCostLabel.text = itemNum.ToString();
            }
        }
        else
        {
            WipeoutItemBtn.Show(false);
            WipeoutBtn.Show(false);
        }
    }

    /// <summary>
    /// Uses the same VIP-level rule as ShowWipeoutBtn and returns -1 when the user or config is
    /// missing.
    /// </summary>
    private int GetHostItemWipeOutNum()
    {
        int itemNum = -1;
        UEHostUser user = UEGlobal.GetHostUser();

        if (user != null && UEDataUtil.GetSpecialIDConfig() != null)
        {
            int itemNoVip = UEDataUtil.GetSpecialIDConfig().wipeout_bounty_swap_item_novip;
            int itemVip = UEDataUtil.GetSpecialIDConfig().wipeout_bounty_swap_item_vip;
            if (user.VipInfo.VipLevel < UEDataUtil.GetSpecialIDConfig().wipeout_bounty_task_min_vip_level)
            {
                itemNum = itemNoVip;
            }
            else
            {
                itemNum = itemVip;
            }
        }
        return itemNum;
    }
}
