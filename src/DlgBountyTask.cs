/*
 * Drives the bounty task dialog. Refresh builds the shared list of InnerParam rows, preferring
 * fake bounty tasks that match the host's adventure level and using the real bounty list only when
 * none match. It hands that list to the scroll view, whose cells are filled by OnCreateScrollCell,
 * and it updates the completion summary and the refresh-cost display. The refresh button runs
 * ClickForRefreshCallBack, then an optional confirmation, then JustSendRefreshMessage, which sends
 * a reset request and restarts the cooldown counter that Tick uses to gray the button. The server
 * callbacks call Refresh again to rebuild everything.
 */
using UnityEngine;
using BelraVex;
using System.Collections.Generic;
public class DlgBountyTask : DlgPanel
{ 
	/// <summary>
	/// One list row, shared by reference with the cell that shows it. Only fake rows set bgIcon and
	/// conditionTaskID; real rows leave them at their defaults.
	/// </summary>
	public class InnerParam
	{
        public uint taskID;
        public string bgIcon;
        public bool isFake;
        public uint conditionTaskID;
	}

    //显示数据类
    List<InnerParam> _data = new List<InnerParam>();

    //Ui引用
    public DlgScrollView _scrollView;
    public DlgButton _refreshBtn;

    /// <summary>
    /// Sprite names that UpdateRequiredItemUI puts on _requiredItemIcon depending on whether an
    /// item, bind cash or cash pays for the refresh.
    /// </summary>
    public string itemIcon;
    public string bindCashIcon;
    public string cashIcon;

    public GameObject _unFinishedDesObj;
    public GameObject _finishedDesObj;

    public UILabel _unfinishedDes;

    public UISprite _requiredItemIcon;
    public UILabel _requiredCount;

    public DlgButton _helpBtn;

    //如果一键刷新使用物品是否累计cd
    UECounter _btnDisableCnt = new UECounter();

    #region UI回调

    //是否使用道具刷新
    bool useItem = false;

    public override void  OnInit()
    {
        base.OnInit();

        // Tick adds elapsed milliseconds to this counter and grays the refresh button until IsFull
        // reports true. Reset(true) is used here, and Reset(false) is used after a reset request
        // is sent.
        _btnDisableCnt.period = 1500;
        _btnDisableCnt.Reset(true);

        Refresh();

        if (_helpBtn != null)
        {
            _helpBtn.SetOnClickCallback(HelpBtnCallBack);
        }
    }

    void HelpBtnCallBack()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgBountyHelp>(false);
    }

    protected override void Tick()
    {
        base.Tick();

        // Frame time converted to whole milliseconds with truncation; at 60 fps each frame adds
        // 16. The counter only advances while it is not full.
        uint tDet = (uint)(Time.deltaTime * 1000);

        if (_btnDisableCnt.IsFull() == true)
        {
            _refreshBtn.SetGray(false);
        }
        else
        {
            _btnDisableCnt.IncCounter(tDet);
            _refreshBtn.SetGray(true);
        }
    }

    //刷新主界面内容和Ui
    void RefreshMainUI()
    {
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan != null)
        {
            //完成次数
            int completeCount = 0;
            for (int i = 0; i < _data.Count; i++)
            {
                if (taskMan.IsTaskComplete(_data[i].taskID))
                {
                    completeCount++;
                }
            }

            // With an empty list, completeCount is 0 and 0 >= 0, so the finished panel is shown.
            if (completeCount >= _data.Count)
            {
                _finishedDesObj.SetActive(true);
                _unFinishedDesObj.SetActive(false);
            }
            else
            {
                _finishedDesObj.SetActive(false);
                _unFinishedDesObj.SetActive(true);

                // The localized format receives the number of completed tasks as its only
                // argument.
                _unfinishedDes.text = string.Format(UEGlobal.GetString("BOUNTY_COMPLETE_COUNT"), completeCount.ToString());
            }
        }
        else
        {
            // Without a task manager, neither summary panel is shown.
            _finishedDesObj.SetActive(false);
            _unFinishedDesObj.SetActive(false);
        }
    }

    public void Refresh()
    {
        //清空显示逻辑类
        _data.Clear();
        int adventureLevel = UEGlobal.GetHostAdventureLv();

        //假悬赏任务
        List<UIDataBountyTaskFake> fakeTasks = UIDataUtil.GetLstBountyTaskFake();
        if (fakeTasks != null)
        {
            for (int i = 0; i < fakeTasks.Count; i++)
            {
                // Only fake entries whose adventureLV exactly equals the host's adventure level
                // are kept.
                if (fakeTasks[i].adventureLV == adventureLevel)
                {
                    InnerParam newData = new InnerParam();
                    newData.taskID = (uint)fakeTasks[i].taskId;
                    newData.isFake = true;
                    newData.bgIcon = fakeTasks[i].bgIcon;
                    newData.conditionTaskID = (uint)fakeTasks[i].traceCondition;
                    _data.Add(newData);
                }
            }
        }

        //真的悬赏任务
        //假任务时不显示
        if (_data.Count < 1)
        {
            // Reached only when no fake entry matched. Every real bounty entry is added
            // unfiltered, and only in this branch is the refresh button shown.
            List<UIDataBountyTask> tasks = UIDataUtil.GetLstBountyTask();

            if (tasks != null)
            {
                for (int i = 0; i < tasks.Count; i++)
                {
                    InnerParam newData = new InnerParam();
                    newData.taskID = (uint)tasks[i].taskID;
                    newData.isFake = false;
                    _data.Add(newData);
                }
            }

            _refreshBtn.Show();
        }
        else
        {
            _refreshBtn.Hide();
        }

        // The scroll view is sized from the rebuilt list, so it must run after _data is filled.
        // OnCreateScrollCell fills each cell.
        _scrollView.Init(_data.Count, OnCreateScrollCell);
        _scrollView.UpdateView();

        RefreshMainUI();

        //刷新按钮
        _refreshBtn.SetOnClickCallback(ClickForRefreshCallBack);

        // Runs last because it reads the current item count and currency balances.
        UpdateRequiredItemUI();
    }

    void UpdateRequiredItemUI()
    {
        // Clears the icon and text first, so the early returns below leave nothing stale on
        // screen.
        _requiredItemIcon.alpha = 0;
        _requiredCount.text = string.Empty;

        UEHostTreasure hostTreasure  = UEGlobal.GetHostTreasure();
        if (hostTreasure == null)
        {
            return;
        }

        SPECIAL_ID_CONFIG specialConfig = UEDataUtil.GetSpecialIDConfig();
        if (specialConfig == null)
        {
            return;
        }

        // useItem is recomputed here and is also read later by JustSendRefreshMessage.
        useItem = false;
        int itemCnt = 0;
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        if (packSet != null)
        {
            itemCnt = packSet.GetItemNum((uint)specialConfig.refresh_bounty_task_tid, true);

            if (itemCnt > 0)
            {
                useItem = true;
            }
        }

        if (useItem)
        {
            UEUITools.SetSpriteName(_requiredItemIcon, itemIcon);
            _requiredItemIcon.alpha = 1;

            // Shows one item needed against the count held, e.g. holding 3 gives "1/3".
            _requiredCount.text = "1/" + itemCnt.ToString();
        }
        else
        {
            long rPayValue = 0;
            // Bind cash is checked first; when it passes, its balance is what is displayed.
            if (hostTreasure.CheckBindCash((uint)specialConfig.refresh_bounty_task_cash) == true)
            {
                rPayValue = hostTreasure.BindCash;//优先使用绑钻
                UEUITools.SetSpriteName(_requiredItemIcon, bindCashIcon);
                _requiredItemIcon.alpha = 1;
            }

            long rDecMoney = 0;
            // Cash is considered only when bind cash was not chosen or its balance is below 1.
            if (rPayValue < 1 && hostTreasure.CheckCash((uint)specialConfig.refresh_bounty_task_cash, ref rDecMoney, false, false) == true)
            {
                rPayValue = hostTreasure.Cash;
                UEUITools.SetSpriteName(_requiredItemIcon, cashIcon);
                _requiredItemIcon.alpha = 1;
            }

            // When neither check passes, the bind-cash icon and balance are shown anyway.
            if (rPayValue < 1)
            {
                rPayValue = hostTreasure.BindCash;
                UEUITools.SetSpriteName(_requiredItemIcon, bindCashIcon);
                _requiredItemIcon.alpha = 1;
            }

            // Shows required over held, e.g. a configured cost of 20 with a balance of 150 gives
            // "20/150".
            _requiredCount.text = specialConfig.refresh_bounty_task_cash.ToString() + "/" + rPayValue.ToString();
        }
    }

    public void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        // _data becomes null after OnDestroy, so late cell creation does nothing.
        if (_data == null)
        {
            return;
        }

        DlgBountyTaskCell item = cell.GetComponent<DlgBountyTaskCell>();
        if (item != null)
        {
            // The cell receives the same InnerParam object plus the two click handlers below.
            item.Init(index, _data[index], ClickForMoreInfoCallBack, ClickForGetAwardCallBack);
        }
    }

    //查看详情
    void ClickForMoreInfoCallBack(InnerParam bountyTask)
    {
        // Marks the task as the traced bounty task, closes every panel, then closes
        // DlgActivityMain separately if the UI manager still returns it.
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
        {
            return;
        }

        //关闭所有已经打开的界面
        taskMan.SetTraceBountyTask(bountyTask.taskID);
        DlgPanel.CloseAll();
 


        DlgActivityMain t = UEGlobal.GetUIMan().GetDialog<DlgActivityMain>();
        if (t != null)
        {
            t.Close();
        }
    }

    //领取奖励
    void ClickForGetAwardCallBack(InnerParam data)
    {
        // Sends a finish request with this task's id; no local state changes here.
        UEC2SCmd.UEGSC2STaskNotify((uint)UE_CL_TSTYLE.TS_FINISH, data.taskID);
    }

    //刷新悬赏任务
    void ClickForRefreshCallBack()
    {
        // Ignores clicks while the cooldown counter is still filling.
        if (_btnDisableCnt.IsFull() == false)
        {
            return;
        }

        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
        {
            return;
        }

        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure == null)
        {
            return;
        }

        SPECIAL_ID_CONFIG specialConfig = UEDataUtil.GetSpecialIDConfig();
        if (specialConfig == null)
        {
            return;
        }

        //全部完成后不能刷新
        if (taskMan != null)
        {
            int completeCount = 0;
            for (int i = 0; i < _data.Count; i++)
            {
                if (taskMan.IsTaskComplete(_data[i].taskID) == true)
                {
                    completeCount++;
                }
            }

            // Equality is used, so an empty list gives 0 == 0 and refresh is refused.
            if (completeCount == _data.Count)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_NOTIFY_CAN_NOT_REFRESH"), DlgTipMan.MessageType.ERROR);
                return;
            }
        }

        //金钱是否够
        useItem = false;
        // A held refresh item takes precedence. Cash is checked only when no item is held.
        bool moneyIsEnough = false;
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        if (packSet != null)
        {
            int itemCnt = packSet.GetItemNum((uint)specialConfig.refresh_bounty_task_tid, true);
            if (itemCnt > 0)
            {
                useItem = true;
                moneyIsEnough = true;
            }
        }

        if (useItem == false)
        {
            long rDecMony = 0;
            if (hostTreasure.CheckCash((uint)specialConfig.refresh_bounty_task_cash, ref rDecMony, true, false) == true)
            {
                moneyIsEnough = true;
            }
        }

        if(moneyIsEnough == false)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_NOTIFY_NOT_ENOUGH_ITEM"), DlgTipMan.MessageType.ERROR);
            return;
        }

        //是否有可领取奖励的悬赏任务
        bool needConfirm = false;
        // If any listed task can still hand out its award, the player must confirm before the
        // refresh goes ahead.
        for (int i = 0; i < _data.Count; i++)
        {
            if(taskMan.CanGetTaskAward(_data[i].taskID))
            {
                needConfirm = true;
                break;
            }
        }

        if(needConfirm)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("BOUNTY_CONFIRM_BOX_CONTENT"), UEGlobal.GetString("BOUNTY_CONFIRM_BOX_TITLE"), DelegateRefreshCallBack);
        }
        else
        {
            JustSendRefreshMessage();
        }
    }

    void DelegateRefreshCallBack(DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        // Only OK continues; any other button drops the refresh.
        if(whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            JustSendRefreshMessage();
        }
    }

    void JustSendRefreshMessage()
    {
        // useItem holds whatever ClickForRefreshCallBack or UpdateRequiredItemUI computed last. On
        // the item path the reset is sent at once, with no further prompt.
        if (useItem)
        {
            // The reset request carries task id 0, and the cooldown restarts immediately
            // afterwards.
            UEC2SCmd.UEGSC2STaskNotify((uint)UE_CL_TSTYLE.TS_RESET, 0);
            _btnDisableCnt.Reset(false);
        }
        else
        {
            UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
            if (hostTreasure == null)
            {
                return;
            }

            SPECIAL_ID_CONFIG specialConfig = UEDataUtil.GetSpecialIDConfig();
            if (specialConfig == null)
            {
                return;
            }

            //消耗数值
            long rdecCash = 0;
            // Cash is checked again here because a confirmation box may have been open in between.
            if (hostTreasure.CheckCash((uint)specialConfig.refresh_bounty_task_cash, ref rdecCash, true, false) == false)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_NOTIFY_NOT_ENOUGH_ITEM"), DlgTipMan.MessageType.ERROR);
                return;
            }

            //消耗钱提示
            string moneyString = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_BOUNTYTASKREFRESH"), specialConfig.refresh_bounty_task_cash);
            // A second dialog shows the cash cost. The reset and the cooldown restart happen only
            // on OK.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, moneyString, string.Empty, (whichBtn, info1, info2, info3) =>
            {
                if (whichBtn != DlgMsgBox.MB_BUTTON.OK)
                {
                    return;
                }

                UEC2SCmd.UEGSC2STaskNotify((uint)UE_CL_TSTYLE.TS_RESET, 0);
                _btnDisableCnt.Reset(false);
            });
        }
    }
    #endregion

    //由服务器触发的预留函数，刷新界面
    //告诉server完成了,我知道了，可以刷新了
    public void ServerFinishedCallBack(uint taskID)
    {
        if (_data == null)
        {
            return;
        }

        // Refreshes only when the finished task belongs to the current list; other ids are
        // ignored.
        for (int i = 0; i < _data.Count; i++)
        {
            if (_data[i].taskID == taskID)
            {
                Refresh();
                return;    
            }
        }
    }

    //由服务器触发的预留函数，刷新界面
    public void ServerRefreshCallBack(uint taskID)
    {
        //管他是谁，刷新再说
        Refresh();
        // Plays the panel's tween after rebuilding, so the refresh is visible.
        UEUITools.PlayTween(gameObject, -1, true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Nulling the list makes OnCreateScrollCell and ServerFinishedCallBack return early after
        // destruction.
        _data = null;
    }
}
