/*
 * Runs a two-level tabbed wing screen. A first-level list with two tabs picks the wing category,
 * and a five-cell second-level list opens one child dialog per tab: a wing trainer, a refinement
 * dialog, or a common cultivation dialog with one of three storage types. A first-level click
 * stores the category in selectIndex slot 0 and rebuilds the second-level list. A second-level
 * click then closes every open child, stores the tab in slot 1 and opens the new child. An open
 * refinement dialog's CheckNeedToSave can veto a switch, and Tick runs a periodic red-point pass
 * that merges per-button states and pushes them to the tab buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Panel whose child dialogs are tracked in childs and closed through ReleaseChildPanel whenever
/// the selection changes, the panel closes or it is destroyed.
/// </summary>
public class DlgWingMain : DlgPanel
{
	/// <summary>
	/// First-level tab indices. Count, which is 2, bounds the red-point loop and the SelectPanel
	/// and OperateCall checks, and the Wing and GodWing values also serve as the two slot indices
	/// into selectIndex.
	/// </summary>
	public enum FirstLevelTab
	{
		Wing =0,
		GodWing,
		Count,
	}


    /// <summary>
    /// Second-level tab indices. The five entries before Count match the five cells the
    /// second-level list is built with, and each index is also the childs slot for the dialog that
    /// tab opens.
    /// </summary>
    public enum WingTab
	{
		WingTrain =0,
		WingQuenching,
		WingCommonCultivate,
        WingCommonCultivate1,
        WingCommonCultivate2,
		Count,
	}

    public DlgTabView wing_Tab;
    /// <summary>
    /// First-level list, built with indexLevelNum cells in InitPanel and read by the red-point pass
    /// through GetFirstLevelTabByIndex.
    /// </summary>
    public DlgScrollView _firstLevelView;
    /// <summary>
    /// Second-level list, rebuilt with five cells each time a category is chosen; cell 1
    /// (WingQuenching) is grayed or enabled by ReFreshQuenchingTab.
    /// </summary>
    public DlgScrollView _secondLevelView;
	public DlgButton HelpBtn;

    /// <summary>
    /// Number of first-level cells, equal to FirstLevelTab.Count.
    /// </summary>
    const int indexLevelNum = 2;

    /// <summary>
    /// Slot 0 holds the selected category and slot 1 the selected second-level tab. A value of -1
    /// means nothing is selected, so the first click on any cell never hits a same-index early
    /// return.
    /// </summary>
    int[] selectIndex = new int[] {-1, -1};
    /// <summary>
    /// Raised when slot 0 changes or the state is reset. The next second-level click consumes it,
    /// so reselecting the same tab index after a category switch still reopens its child.
    /// </summary>
    bool isFirstlevelTabChanged = true;
    /// <summary>
    /// Cached by ReFreshQuenchingTab and read when the quenching tab is clicked; it decides between
    /// opening the refinement dialog and showing the not-open notice.
    /// </summary>
    bool isCanOpenQuenchingPage = false;

    /// <summary>
    /// Child dialogs indexed by second-level tab index, so only slots 0 to 4 are ever written;
    /// ReleaseChildPanel closes and clears every non-null slot.
    /// </summary>
    private DlgPanel[] childs = new DlgPanel[10];

    /// <summary>
    /// Period for the red-point counter; Tick feeds the counter whole milliseconds derived from
    /// Time.deltaTime.
    /// </summary>
    private const int redPointRefreshPeriod = 500;
    private UECounter redPointRefreshCounter = new UECounter();
    /// <summary>
    /// Scratch list refilled by each Set...Btns helper with the category tab and one second-level
    /// tab, which the following SetRedPointDic call applies its result to.
    /// </summary>
    private List<DlgButton> tempBtns = new List<DlgButton>();
    /// <summary>
    /// Merged red-point state per button for one refresh pass; cleared at the start of
    /// RefreshRedPoint so buttons from an earlier pass don't linger.
    /// </summary>
    private Dictionary<DlgButton, UERedPointMan.BtnState> mBtnDic = new Dictionary<DlgButton, UERedPointMan.BtnState>();

    public DlgWingMain()
    {
    }

    public override void OnPostInit()
    {
        base.OnPostInit();

        // Configures and starts the red-point timer; from here on Tick drives it every frame.
        redPointRefreshCounter.period = redPointRefreshPeriod;
        redPointRefreshCounter.Reset(false);
        redPointRefreshCounter.pause = false;

		// InitPanel also closes stray wing dialogs and resets the selection before building the
		// tabs.
		InitPanel();
		if( HelpBtn != null )
		{
			HelpBtn.SetOnClickCallback( HelpBtnOnClick );
		}
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Closing the children here keeps the wing dialogs from outliving this panel, and
        // resetting the selection makes the next InitPanel start from -1.
        InitEmpty();
    }

    public override void Close()
    {
        base.Close();
        // Same teardown as OnDestroy, run after the base close.
        InitEmpty();
    }

    /// <summary>
    /// Teardown shared by Close, OnDestroy and InitPanel: children are closed first, then both
    /// selection slots are cleared and isFirstlevelTabChanged is raised.
    /// </summary>
    void InitEmpty()
    {
        ReleaseChildPanel();
        ResetSelectState();
    }

    /// <summary>
    /// Builds the panel from scratch: clears children and selection, then fills the first-level
    /// list with two cells shown from index 0. The second-level list is filled later by the
    /// first-level select callback, not here.
    /// </summary>
    void InitPanel()
    {
        InitEmpty();

        if (_firstLevelView != null)
        {
            _firstLevelView.Init(indexLevelNum, OnFirstLevelTabCellCreate, OnFirstLevelTabCellSelect);
            _firstLevelView.UpdateView(0);
        }

        // Grays or enables the quenching tab and caches isCanOpenQuenchingPage.
        ReFreshQuenchingTab();

        // Lets UIUnlockMan apply its lock checks to this panel once the tabs exist.
        UpdateUnlockState();
    }

    /// <summary>
    /// Looks up second-level cell 1 (WingQuenching) and grays it unless the host wing reports at
    /// least one quenchable wing, caching the result in isCanOpenQuenchingPage. When either list or
    /// that cell is missing, nothing happens and the cached flag keeps its old value.
    /// </summary>
    public void ReFreshQuenchingTab()
    {
        DlgGridCell cell = null;
        bool isFirstLevelTabSelect = false;
        if (_firstLevelView != null)
        {
            isFirstLevelTabSelect = true;
            if (_secondLevelView != null)
            {
                cell = _secondLevelView.GetCell((int)WingTab.WingQuenching);
            }
        }

        if (cell == null)
            return;

        if (isFirstLevelTabSelect)
        {
            UEHostWing main = UEGlobal.GetHostUser().HostWing;
            if (main != null)
            {
                // The count is taken for WING_UI_TYPE.All, so the gray state and the cached flag
                // are the same under both categories.
                isCanOpenQuenchingPage = main.GetCanQuenchingNum(WING_UI_TYPE.All) > 0;

                cell.SetGray(!isCanOpenQuenchingPage);
            }
            else
            {
                // Without host wing data the quenching tab is treated as unavailable.
                isCanOpenQuenchingPage = false;
                cell.SetGray(true);
            }
        }
        else
        {
            cell.SetGray(false);
        }
    }

    void UpdateUnlockState()
    {
        UIUnlockMan unlockMan = UIUnlockMan.GetInstance();
        if (unlockMan != null)
            unlockMan.CheckLock(this);
    }

	void HelpBtnOnClick()
	{
	}


    /// <summary>
    /// Closes every tracked child, then asks the UI manager to close DlgWing and DlgWingRefinement
    /// as well, so either dialog is closed even when it is not held in childs.
    /// </summary>
    void ReleaseChildPanel()
    {
        for( int i = 0; i < childs.Length; ++i )
        {
            if( childs[i] != null )
            {
                childs[i].Close();
                // Clearing the slot keeps a later release from closing the same dialog again.
                childs[i] = null;
            }
        }

        UEGlobal.GetUIMan().CloseDialog<DlgWing>();
        UEGlobal.GetUIMan().CloseDialog<DlgWingRefinement>();
    }

    /// <summary>
    /// Sets both slots to -1 and flags a category change, so the next click on any cell runs in
    /// full.
    /// </summary>
    void ResetSelectState()
    {
        if (selectIndex != null)
        {
            int length = selectIndex.Length;

            for (int i = 0; i < length; ++i)
            {
                selectIndex[i] = -1;
            }
        }

        isFirstlevelTabChanged = true;
    }

    /// <summary>
    /// Writes one selection slot and ignores out-of-range slots. Only slot 0 raises
    /// isFirstlevelTabChanged, and only when its value actually changes: slot 0 going from 0 to 1
    /// raises it, while writing 1 again does not. Slot 1 is written with no side effects.
    /// </summary>
    void SetSelectIndex(int Index, int IndexValue)
    {
        if (selectIndex != null)
        {
            int length = selectIndex.Length;
            if (Index >= 0 && Index < length)
            {
                if (Index == (int)FirstLevelTab.Wing)
                {
                    if (selectIndex[(int)FirstLevelTab.Wing] != IndexValue)
                    {
                        isFirstlevelTabChanged = true;
                    }

                    selectIndex[(int)FirstLevelTab.Wing] = IndexValue;

                }
                else if (Index == (int)FirstLevelTab.GodWing)
                {
                    selectIndex[(int)FirstLevelTab.GodWing] = IndexValue;
                }
            }
        }
    }

    /// <summary>
    /// Labels the two first-level cells from the string table. Indices other than Wing and GodWing
    /// are left unlabelled, as is any cell that isn't a DlgTabCell.
    /// </summary>
    void OnFirstLevelTabCellCreate(DlgGridCell item, int index)
    {
        DlgTabCell tabCell = item as DlgTabCell;
        if (tabCell != null)
        {
            switch ((FirstLevelTab)index)
            {
                case FirstLevelTab.Wing:
                    {
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_FIRSTLEVEL_TAB1"));
                        break;
                    }
                case FirstLevelTab.GodWing:
                    {
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_FIRSTLEVEL_TAB2"));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Handles a click on a first-level tab. For Wing or GodWing, the refinement dialog may veto
    /// the switch. Otherwise the category is stored in slot 0, the second-level list is rebuilt
    /// with five cells shown from index 0, and the quenching tab is refreshed. Any other index
    /// rebuilds the whole panel.
    /// </summary>
    void OnFirstLevelTabCellSelect(DlgGridCell item, int index)
    {
        FirstLevelTab tabIndex = (FirstLevelTab)index;
        // Compared with slot 0, so clicking the active category does nothing; after a reset slot 0
        // is -1 and any click proceeds.
        if (index == selectIndex[(int)FirstLevelTab.Wing])
        {
            return;
        }

        switch (tabIndex)
        {
            case FirstLevelTab.Wing:
                {
                    DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                    // The save check runs only while a refinement dialog exists and slot 1 holds
                    // 1, the WingQuenching index; the target category and 0 are passed to
                    // CheckNeedToSave.
                    if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                    {
                        if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)(FirstLevelTab.Wing),0))
                        {
                            if (_firstLevelView != null)
                            {
                                // A veto reselects the previous category, since slot 0 is still
                                // unchanged, and leaves the second-level list and the children as
                                // they are.
                                _firstLevelView.SelectAndScrollToCell(selectIndex[(int)FirstLevelTab.Wing]);
                            }
                            return;
                        }
                    }

                    // Slot 0 must be set before the second-level list is initialised, because
                    // OnSecondLevelTabCellCreate reads it to pick labels and calls InitEmpty when
                    // it holds neither category.
                    SetSelectIndex((int)FirstLevelTab.Wing, (int)FirstLevelTab.Wing);

                    if (_secondLevelView != null)
                    {
                        // Five cells, one per WingTab entry before Count.
                        _secondLevelView.Init(5, OnSecondLevelTabCellCreate, OnSecondLevelTabCellSelect);
                        _secondLevelView.UpdateView(0);
                    }

                    ReFreshQuenchingTab();

                    break;
                }
            case FirstLevelTab.GodWing:
                {
                    DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                    if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                    {
                        if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)(FirstLevelTab.GodWing),0))
                        {
                            if (_firstLevelView != null)
                            {
                                _firstLevelView.SelectAndScrollToCell(selectIndex[(int)FirstLevelTab.Wing]);
                            }
                            return;
                        }
                    }

                    // Same flow as the Wing branch, but slot 0 becomes GodWing (1), so the
                    // second-level click later opens the GodWing variants.
                    SetSelectIndex((int)FirstLevelTab.Wing, (int)FirstLevelTab.GodWing);

                    if (_secondLevelView != null)
                    {
                        _secondLevelView.Init(5, OnSecondLevelTabCellCreate, OnSecondLevelTabCellSelect);
                        _secondLevelView.UpdateView(0);
                    }

                    ReFreshQuenchingTab();

                    break;
                }
            default:
            {
                // Any other index resets the panel to its initial state.
                InitPanel();
                break;
            }
        }

        // Re-applies the unlock checks after the second-level cells have been rebuilt.
        UpdateUnlockState();
    }

    /// <summary>
    /// Labels the five second-level cells; both categories use the same five string keys. If slot 0
    /// holds neither category, for example -1 after a reset, the panel is torn down with InitEmpty
    /// instead of labelled.
    /// </summary>
    void OnSecondLevelTabCellCreate(DlgGridCell item, int index)
    {
        DlgTabCell tabCell = item as DlgTabCell;
        if( tabCell != null )
        {
            if(selectIndex[(int)FirstLevelTab.Wing] == (int)FirstLevelTab.Wing)
            {
                WingTab tabIndex = (WingTab)index;
                switch (tabIndex)
                {
                    case WingTab.WingTrain:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB1"));
                        break;
                    case WingTab.WingQuenching:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB2"));
                        break;
                    case WingTab.WingCommonCultivate:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB3"));
                        break;
                    case WingTab.WingCommonCultivate1:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB4"));
                        break;
                    case WingTab.WingCommonCultivate2:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB5"));
                        break;
                }
            }
            else if(selectIndex[(int)FirstLevelTab.Wing] == (int)FirstLevelTab.GodWing)
            {
                WingTab tabIndex = (WingTab)index;
                switch (tabIndex)
                {
                    case WingTab.WingTrain:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB1"));
                        break;
                    case WingTab.WingQuenching:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB2"));
                        break;
                    case WingTab.WingCommonCultivate:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB3"));
                        break;
                    case WingTab.WingCommonCultivate1:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB4"));
                        break;
                    case WingTab.WingCommonCultivate2:
                        tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB5"));
                        break;
                }
            }
            else
            {
                InitEmpty();
                return;
            }

        }
    }

    /// <summary>
    /// Handles a click on a second-level tab by closing the current child and opening the dialog
    /// for that tab, in the variant chosen by slot 0. The same-index early return is skipped once
    /// after a category change, so switching from Wing to GodWing while tab 0 is selected still
    /// reopens tab 0 as the GodWing variant. An unknown tab or an unset category rebuilds the
    /// panel.
    /// </summary>
    void OnSecondLevelTabCellSelect(DlgGridCell item, int index)
    {
        if (!isFirstlevelTabChanged)
        {
            // With the flag clear, clicking the tab already stored in slot 1 is ignored.
            if (index == selectIndex[(int)FirstLevelTab.GodWing])
            {
                return;
            }
        }
        else
        {
            // Consumes the flag so that later clicks on the current tab are ignored again.
            isFirstlevelTabChanged = false;
        }

        // Wing category: DlgWing and DlgWingRefinement get WING_UI_TYPE.Wing, and
        // DlgCommonCultivate gets the Wing category index.
        if (selectIndex[(int)FirstLevelTab.Wing] == (int)FirstLevelTab.Wing)
        {
            WingTab tabIndex = (WingTab)index;

            switch (tabIndex)
            {
                case WingTab.WingTrain:
                    {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        // A refinement dialog with slot 1 at 1 means the quenching tab is active.
                        // CheckNeedToSave gets the current category and 0, and a true result keeps
                        // the user on that tab.
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    // Reselects cell 1, the tab being left, since this guard only
                                    // runs while that tab is active.
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        // Order matters here: old children close before slot 1 is updated and the
                        // new DlgWing opens.
                        ReleaseChildPanel();
                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingTrain);
                        DlgWing dw = UEGlobal.GetUIMan().OpenDialog<DlgWing>(false);
                        if (dw != null)
                        {
                            // Tracked under its tab index so the next ReleaseChildPanel closes it.
                            childs[index] = dw;
							dw.InitWingDisPlayType (WING_UI_TYPE.Wing);
                        }
                    }
                    break;
                case WingTab.WingQuenching:
                    {
                        // Unlike the other tabs, no CheckNeedToSave guard runs here; availability
                        // comes from the flag cached by ReFreshQuenchingTab.
                        if (isCanOpenQuenchingPage)
                        {

                            // The wing picked in DlgWing is read before ReleaseChildPanel closes
                            // that dialog, so the refinement dialog opens on the same wing; 0 is
                            // passed when no DlgWing is open.
                            int curSelWingID = 0;
                            DlgWing dw = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                            if (dw != null)
                            {
                                curSelWingID = dw.mCurSelWingID;
                            }

                            ReleaseChildPanel();
                            // Storing 1 in slot 1 is also what arms the save guard for later
                            // switches away from this tab.
                            SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingQuenching);

                            DlgWingRefinement dR = UEGlobal.GetUIMan().OpenDialog<DlgWingRefinement>(false);
                            if (dR != null)
                            {
                                childs[index] = dR;
								dR.InitWingDisPlayType (WING_UI_TYPE.Wing, true);
                                dR.SelectWing(curSelWingID);
                            }
                        }
                        else
                        {
                            // Quenching isn't available: show the error notice and reselect the
                            // previous tab from slot 1, leaving the children and the selection
                            // untouched.
                            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_NOTOPEN"), DlgTipMan.MessageType.ERROR);

                            if (_secondLevelView != null)
                            {
                                _secondLevelView.SelectAndScrollToCell(selectIndex[(int)FirstLevelTab.GodWing]);
                            }
                            return;

                        }
                    }
                    break;
                case WingTab.WingCommonCultivate:
                {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        // Children close before DlgCommonCultivate opens. Unlike the DlgWing
                        // branches, the childs slot is written even when OpenDialog returns null.
                        ReleaseChildPanel();
                        DlgCommonCultivate dlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);
                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingCommonCultivate);
                        childs[index] = dlgCommonCultivate;
                        if (dlgCommonCultivate != null)
                        {
                            // Storage type WING with the Wing category index; tabs 3 and 4 use
                            // WING1 and WING2 in the same way.
                            dlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING,(int)FirstLevelTab.Wing);
                        }
                    }
                    break;
                case WingTab.WingCommonCultivate1:
                    {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        ReleaseChildPanel();
                        DlgCommonCultivate dlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);
                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingCommonCultivate1);
                        childs[index] = dlgCommonCultivate;
                        if (dlgCommonCultivate != null)
                        {
                            dlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING1, (int)FirstLevelTab.Wing);
                        }
                    }
                    break;
                case WingTab.WingCommonCultivate2:
                    {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        ReleaseChildPanel();
                        DlgCommonCultivate dlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);
                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingCommonCultivate2);
                        childs[index] = dlgCommonCultivate;
                        if (dlgCommonCultivate != null)
                        {
                            dlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING2, (int)FirstLevelTab.Wing);
                        }
                    }
                    break;
                default:
                    {
                        InitPanel();
                        break;
                    }
            }
        }
        else if(selectIndex[(int)FirstLevelTab.Wing] == (int)FirstLevelTab.GodWing)
        {
            WingTab tabIndex = (WingTab)index;

            switch (tabIndex)
            {
                case WingTab.WingTrain:
                    {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        ReleaseChildPanel();
                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingTrain);
                        DlgWing dw = UEGlobal.GetUIMan().OpenDialog<DlgWing>(false);
                        if (dw != null)
                        {
                            childs[index] = dw;
                            dw.InitWingDisPlayType(WING_UI_TYPE.GodWing);
                        }

                        break;
                    }
                case WingTab.WingQuenching:
                    {
                        if (isCanOpenQuenchingPage)
                        {

                            int curSelWingID = 0;
                            DlgWing dw = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                            if (dw != null)
                            {
                                curSelWingID = dw.mCurSelWingID;
                            }

                            ReleaseChildPanel();
                            SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingQuenching);

                            DlgWingRefinement dR = UEGlobal.GetUIMan().OpenDialog<DlgWingRefinement>(false);
                            if (dR != null)
                            {
                                childs[index] = dR;
                                dR.InitWingDisPlayType(WING_UI_TYPE.GodWing, true);
                                dR.SelectWing(curSelWingID);
                            }
                        }
                        else
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_NOTOPEN"), DlgTipMan.MessageType.ERROR);

                            if (_secondLevelView != null)
                            {
                                _secondLevelView.SelectAndScrollToCell(selectIndex[(int)FirstLevelTab.GodWing]);
                            }
                            return;

                        }
                        break;
                    }
                case WingTab.WingCommonCultivate:
                    {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        ReleaseChildPanel();
                        DlgCommonCultivate dlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);

                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingCommonCultivate);
                        childs[index] = dlgCommonCultivate;
                        if (dlgCommonCultivate != null)
                        {
                            dlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING, (int)FirstLevelTab.GodWing);
                        }
                    }
                    break;
                case WingTab.WingCommonCultivate1:
                    {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        ReleaseChildPanel();
                        DlgCommonCultivate dlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);

                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingCommonCultivate1);
                        childs[index] = dlgCommonCultivate;
                        if (dlgCommonCultivate != null)
                        {
                            dlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING1, (int)FirstLevelTab.GodWing);
                        }
                    }
                    break;
                case WingTab.WingCommonCultivate2:
                    {
                        DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
                        if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
                        {
                            if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, selectIndex[(int)FirstLevelTab.Wing], 0))
                            {
                                if (_secondLevelView != null)
                                {
                                    _secondLevelView.SelectAndScrollToCell((int)WingTab.WingQuenching);
                                }
                                return;
                            }
                        }

                        ReleaseChildPanel();
                        DlgCommonCultivate dlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);

                        SetSelectIndex((int)FirstLevelTab.GodWing, (int)WingTab.WingCommonCultivate2);
                        childs[index] = dlgCommonCultivate;
                        if (dlgCommonCultivate != null)
                        {
                            dlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING2, (int)FirstLevelTab.GodWing);
                        }
                    }
                    break;
                default:
                    {
                        InitPanel();
                        break;
                    }
            }
        }
        else
        {
            // Slot 0 unset or unknown: rebuild the panel.
            InitPanel();
        }
    }

    /// <summary>
    /// Lets other code jump to a category and tab. A request with a valid category and a
    /// non-negative tab index first passes the refinement save check using the requested indices; a
    /// veto returns without any reselection. Tab 0 closes children, resets the selection and
    /// selects the category. Tab 1 does the same, then refreshes the quenching tab and unlock state
    /// and selects second-level cell 1. Any other tab index does nothing after the save check.
    /// </summary>
    public void SelectPanel(int FirstLevelIndex, int SecondLevelIndex)
    {
        if (_firstLevelView != null &&
            _secondLevelView != null &&
            FirstLevelIndex >= 0 &&
            FirstLevelIndex < (int)(FirstLevelTab.Count)
            && SecondLevelIndex >= 0)
        {
            DlgWingRefinement dwr = UIManager.Instance.GetDialog<DlgWingRefinement>();
            if (dwr != null && selectIndex[(int)FirstLevelTab.GodWing] == (int)FirstLevelTab.GodWing)
            {
                if (dwr.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, FirstLevelIndex, SecondLevelIndex))
                {
                    return;
                }
            }

            if (SecondLevelIndex == (int)(WingTab.WingTrain))
            {
                ReleaseChildPanel();
                // Resetting the slots to -1 keeps the first-level same-index check from swallowing
                // the selection when the category is unchanged.
                ResetSelectState();
                _firstLevelView.SelectAndScrollToCell(FirstLevelIndex, false, true);

            }
            else if (SecondLevelIndex == (int)(WingTab.WingQuenching))
            {
                ReleaseChildPanel();
                ResetSelectState();

                _firstLevelView.SelectAndScrollToCell(FirstLevelIndex, false, true);

                // Refreshes the cached quenching flag before cell 1 is selected, so a second-level
                // click raised by that selection sees the current value.
                ReFreshQuenchingTab();

                UpdateUnlockState();

                _secondLevelView.SelectAndScrollToCell(SecondLevelIndex, false, true);
            }
        }
    }

    /// <summary>
    /// Returns the first-level cell at the index, or null when the list is missing.
    /// </summary>
    public DlgGridCell GetFirstLevelTabByIndex(int firstLeveIndex)
    {
        if (_firstLevelView != null)
        {
            return _firstLevelView.GetCell(firstLeveIndex);
        }
        return null;
    }

    /// <summary>
    /// Returns a second-level cell only while the first-level list's current selection equals
    /// firstLevelSelectState. The red-point pass relies on this, so the second row only receives
    /// markers computed for the category it is showing.
    /// </summary>
    public DlgGridCell GetSecondLevelTabByIndex(int firstLevelSelectState, int secondLevelIndex)
    {
        if (_firstLevelView != null && _firstLevelView.CurSelectlIndex == firstLevelSelectState)
        {
            if (_secondLevelView != null)
            {
                return _secondLevelView.GetCell(secondLevelIndex);
            }
        }
        return null;
    }

    protected override void Tick()
    {
        // Converts the frame time to whole milliseconds, so 0.0167 s becomes 16, and adds it to
        // the counter. When the counter reports full, one red-point pass runs and the counter
        // restarts; the fraction dropped each frame is not carried over.
        base.Tick();
        if (redPointRefreshCounter != null)
        {
            int dt = (int)(Time.deltaTime*1000);
            redPointRefreshCounter.IncCounter((uint)dt);
            if (redPointRefreshCounter.IsFull())
            {
                RefreshRedPoint();
                redPointRefreshCounter.Reset(false);
            }
        }
    }

    // 红点状态更新
    private void RefreshRedPoint()
    {
        // Rebuilds red-point state: each category index (0 and 1) is cast to WING_UI_TYPE and six
        // checks run in turn. Each Set...Btns call loads tempBtns, and SetRedPointDic merges that
        // check's result into mBtnDic. Because the dictionary is cleared only once, a button hit
        // by several checks ends with the merged state, such as the WingTrain tab, which gets both
        // the wing and the upgrade checks.
        mBtnDic.Clear();

        for (int i = 0; i < (int)FirstLevelTab.Count; ++i )
        {
            WING_UI_TYPE wingType = (WING_UI_TYPE)i;

            SetRedPointWingBtns(wingType);
            SetRedPointDic(CanShowRedPointWing(wingType), GetWingRedPointType());

            SetRedPointWingQuechingBtns(wingType);
            SetRedPointDic(CanShowRedPointWingQueching(wingType), GetWingQuechingRedPointType());

            SetRedPointWingUpgradeBtns(wingType);
            SetRedPointDic(CanShowRedPointWingUpgrade(wingType), GetWingUpradeRedPointType());

            SetRedPointWingCommonCultivateBtns(wingType);
            SetRedPointDic(CanShowRedPointWingCommonCultivate(wingType), GetWingCommonCultivateRedPointType());

            SetRedPointWingCommonCultivate1Btns(wingType);
            SetRedPointDic(CanShowRedPointWingCommonCultivate1(wingType), GetWingCommonCultivate1RedPointType());

            SetRedPointWingCommonCultivate2Btns(wingType);
            SetRedPointDic(CanShowRedPointWingCommonCultivate2(wingType), GetWingCommonCultivate2RedPointType());

            // Runs inside the loop: after the first category the buttons known so far are shown,
            // and after the second every entry, including those from the first category, is shown
            // again.
            ShowRedPoint();
        }
    }

    // 显示红点
    private void ShowRedPoint()
    {
        // Pushes each stored state to its button; null keys are skipped, though SetRedPointDic
        // never adds them.
        var enumor = mBtnDic.GetEnumerator();
        while (enumor.MoveNext())
        {
            var v = enumor.Current;
            if (v.Key != null)
            {
                var node = enumor.Current;
                node.Key.ShowRedPoint(enumor.Current.Value.isShow, enumor.Current.Value.redPointType);
            }
        }
    }

    // 更新字典
    private void SetRedPointDic(bool isShow, DlgButton.RedPointType type)
    {
        // Merges one check result into mBtnDic for each non-null button in tempBtns. A new button
        // gets the result as is, even when hidden. For a known button, a hidden result changes
        // nothing. A shown result marks btnState shown; if it was already shown it keeps whichever
        // type compares higher in RedPointType order, otherwise it takes the new type.
        if (tempBtns != null)
        {
            for (int i = 0; i < tempBtns.Count; i++)
            {
                if (tempBtns[i] != null)
                {
                    UERedPointMan.BtnState btnState;
                    if (mBtnDic.TryGetValue(tempBtns[i], out btnState))
                    {
                        if (isShow)
                        {
                            if (btnState.isShow)
                            {
                                if (type > btnState.redPointType)
                                {
                                    btnState.redPointType = type;
                                }
                            }
                            else
                            {
                                btnState.redPointType = type;
                            }
                            btnState.isShow = true;
                        }
                    }
                    else
                    {
                        btnState = new UERedPointMan.BtnState();
                        btnState.isShow = isShow;
                        btnState.redPointType = type;
                        mBtnDic.Add(tempBtns[i], btnState);
                    }
                }
            }
        }
    }

    #region Wing
    /// <summary>
    /// True when any configured wing of the requested display type can be time-activated or
    /// unlocked; for WING_UI_TYPE.All, any wing at all counts. Returns false when there is no host
    /// player or user, when the first red-point level entry's wing_limit is limited, or when the
    /// host has no wing data.
    /// </summary>
    private bool CanShowRedPointWing(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> uidataRedPointLevelList = UIDataUtil.GetLstRedPointLevel();
            int curLevel = UEGlobal.GetHostPlayerLevel();
            if (uidataRedPointLevelList != null && uidataRedPointLevelList.Count > 0)
            {
                // Only the first entry of the level list is consulted.
                if (UEGlobal.IsLimited(uidataRedPointLevelList[0].wing_limit))
                {
                    return false;
                }
            }
            UEHostWing wingR = UEGlobal.GetHostUser().HostWing;
            if (wingR == null)
            {
                return false;
            }
            List<UIDataWing> lstwing = UIDataUtil.GetLstWing();
            for (int i = 0; i < lstwing.Count; ++i)
            {
                if (lstwing[i] != null)
                {
                    uint tid = lstwing[i].tid;
                    if (type == WING_UI_TYPE.All)
                    {
                        if (wingR.CanWingBeTimeActive(tid) || wingR.CanWingUnlock(tid))
                        {
                            return true;
                        }
                    }
                    else if (lstwing[i].disPlayType == (int)type)
                    {
                        if (wingR.CanWingBeTimeActive(tid) || wingR.CanWingUnlock(tid))
                        {
                            return true;
                        }
                    }
                }
            }

        }
        return false;
    }

    /// <summary>
    /// Targets the category tab and its WingTrain tab. The casts throw if a cell is not a
    /// DlgButton, while a missing cell becomes a null entry that SetRedPointDic skips.
    /// </summary>
    private void SetRedPointWingBtns(WING_UI_TYPE type)
    {
        tempBtns.Clear();
        int firstLevelIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstLevelIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstLevelIndex, (int)WingTab.WingTrain));
    }

    /// <summary>
    /// Wing activation markers are Yellow while every other check uses Red, so the merge in
    /// SetRedPointDic decides which marker a shared button shows.
    /// </summary>
    private DlgButton.RedPointType GetWingRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
    #endregion

    #region WingQuenching  淬炼圣翼

    /// <summary>
    /// Returns false outright when IsLimited reports the fixed limit id as limited. Otherwise it is
    /// true only when the host wing reports at least one quenchable wing for this display type and
    /// isWingCanQuenching accepts its fixed argument.
    /// </summary>
    private bool CanShowRedPointWingQueching(WING_UI_TYPE type)
    {
        if (UEGlobal.IsLimited(73))
        {
            return false;
        }

        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            UEHostWing wingR = UEGlobal.GetHostUser().HostWing;
            if (wingR != null)
            {
                if (wingR.GetCanQuenchingNum(type) > 0)
                {
                    if (wingR.isWingCanQuenching(5179))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Targets the category tab and its WingQuenching tab.
    /// </summary>
    private void SetRedPointWingQuechingBtns(WING_UI_TYPE type)
    {
        tempBtns.Clear();
        int firstLevelIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstLevelIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstLevelIndex, (int)WingTab.WingQuenching));
    }

    private DlgButton.RedPointType GetWingQuechingRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region Wing升级
    /// <summary>
    /// Same gates as CanShowRedPointWing, but here a wing counts when CanWingUpgradeOrBreak holds
    /// for it.
    /// </summary>
    private bool CanShowRedPointWingUpgrade(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> uidataRedPointLevelList = UIDataUtil.GetLstRedPointLevel();
            int curLevel = UEGlobal.GetHostPlayerLevel();
            if (uidataRedPointLevelList != null && uidataRedPointLevelList.Count > 0)
            {
                if (UEGlobal.IsLimited(uidataRedPointLevelList[0].wing_limit))
                {
                    return false;
                }
            }
            UEHostWing wingR = UEGlobal.GetHostUser().HostWing;
            if (wingR == null)
            {
                return false;
            }
            List<UIDataWing> lstwing = UIDataUtil.GetLstWing();
            for (int i = 0; i < lstwing.Count; ++i)
            {
                uint tid = lstwing[i].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (wingR.CanWingUpgradeOrBreak(tid))
                    {
                        return true;
                    }
                }
                else if (wingR.CanWingUpgradeOrBreak(tid) &&
                    lstwing[i].disPlayType == (int)type)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shares the WingTrain tab with the wing check, so the merge decides that button's marker.
    /// </summary>
    private void SetRedPointWingUpgradeBtns(WING_UI_TYPE type)
    {
        tempBtns.Clear();
        int firstLevelIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstLevelIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstLevelIndex, (int)WingTab.WingTrain));
    }

    private DlgButton.RedPointType GetWingUpradeRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region WingCommonCultivate
    /// <summary>
    /// Same level gate but no host wing check. UECommonCultivateUtil is asked about storage type
    /// WING for each configured wing, with 0 as the last argument for WING_UI_TYPE.All and the
    /// wing's display type otherwise.
    /// </summary>
    private bool CanShowRedPointWingCommonCultivate(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> uidataRedPointLevelList = UIDataUtil.GetLstRedPointLevel();
            int curLevel = UEGlobal.GetHostPlayerLevel();
            if (uidataRedPointLevelList != null && uidataRedPointLevelList.Count > 0)
            {
                if (UEGlobal.IsLimited(uidataRedPointLevelList[0].wing_limit))
                {
                    return false;
                }
            }
            List<UIDataWing> lstwing = UIDataUtil.GetLstWing();
            for (int i = 0; i < lstwing.Count; ++i)
            {
                uint tid = lstwing[i].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING, tid, 0))
                    {
                        return true;
                    }
                }
                else if (lstwing[i].disPlayType == (int)type)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING, tid, lstwing[i].disPlayType))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Targets the category tab and its WingCommonCultivate tab.
    /// </summary>
    private void SetRedPointWingCommonCultivateBtns(WING_UI_TYPE type)
    {
        tempBtns.Clear();
        int firstLevelIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstLevelIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstLevelIndex, (int)WingTab.WingCommonCultivate));
    }

    private DlgButton.RedPointType GetWingCommonCultivateRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region WingCommonCultivate1
    /// <summary>
    /// Same as the WING check, but for storage type WING1.
    /// </summary>
    private bool CanShowRedPointWingCommonCultivate1(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> uidataRedPointLevelList = UIDataUtil.GetLstRedPointLevel();
            int curLevel = UEGlobal.GetHostPlayerLevel();
            if (uidataRedPointLevelList != null && uidataRedPointLevelList.Count > 0)
            {
                if (UEGlobal.IsLimited(uidataRedPointLevelList[0].wing_limit))
                {
                    return false;
                }
            }
            List<UIDataWing> lstwing = UIDataUtil.GetLstWing();
            for (int i = 0; i < lstwing.Count; ++i)
            {
                uint tid = lstwing[i].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING1, tid, 0))
                    {
                        return true;
                    }
                }
                else if (lstwing[i].disPlayType == (int)type)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING1, tid, lstwing[i].disPlayType))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Targets the category tab and its WingCommonCultivate1 tab.
    /// </summary>
    private void SetRedPointWingCommonCultivate1Btns(WING_UI_TYPE type)
    {
        tempBtns.Clear();
        int firstLevelIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstLevelIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstLevelIndex, (int)WingTab.WingCommonCultivate1));
    }

    private DlgButton.RedPointType GetWingCommonCultivate1RedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region WingCommonCultivate2
    /// <summary>
    /// Same as the WING check, but for storage type WING2.
    /// </summary>
    private bool CanShowRedPointWingCommonCultivate2(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> uidataRedPointLevelList = UIDataUtil.GetLstRedPointLevel();
            int curLevel = UEGlobal.GetHostPlayerLevel();
            if (uidataRedPointLevelList != null && uidataRedPointLevelList.Count > 0)
            {
                if (UEGlobal.IsLimited(uidataRedPointLevelList[0].wing_limit))
                {
                    return false;
                }
            }
            List<UIDataWing> lstwing = UIDataUtil.GetLstWing();
            for (int i = 0; i < lstwing.Count; ++i)
            {
                uint tid = lstwing[i].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING2, tid, 0))
                    {
                        return true;
                    }
                }
                else if (lstwing[i].disPlayType == (int)type)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING2, tid, lstwing[i].disPlayType))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Targets the category tab and its WingCommonCultivate2 tab.
    /// </summary>
    private void SetRedPointWingCommonCultivate2Btns(WING_UI_TYPE type)
    {
        tempBtns.Clear();
        int firstLevelIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstLevelIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstLevelIndex, (int)WingTab.WingCommonCultivate2));
    }

    private DlgButton.RedPointType GetWingCommonCultivate2RedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion


    /// <summary>
    /// Accepts a "first,second" string, so "1,1" becomes SelectPanel(1, 1). Fields past the second
    /// are ignored, fewer than two fields do nothing, and a non-numeric field makes int.Parse
    /// throw. A first index outside 0 to 1 or a negative second index is dropped before SelectPanel
    /// is called.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        string[] split = str.Split(',');
        if (split.Length >= 2)
        {
            int idx0 = int.Parse(split[0]);
            int idx1 = int.Parse(split[1]);
            if (idx0 < 0 || idx0 >= (int)FirstLevelTab.Count)
                return;
            if (idx1 < 0)
                return;
            this.SelectPanel(idx0, idx1);
        }
    }
}
