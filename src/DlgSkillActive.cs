/*
 * Shows the host player's skills and runes for one branch, lets the player switch the viewed
 * branch with two tabs, and sends learn, unlock, activate and batch-learn commands to the server.
 * OnInit wires the buttons, caches the skill grid's cells, numbers the two tabs 1 and 2, then
 * selects the player's current branch. A tab selection calls ShowBranch, which sets mBranch and
 * mIsCurBranch, fills every cell through UpdateShow, and selects the first cell so that
 * OnSelectSkill, the grid's selection callback, rebuilds costs, descriptions, preview and action
 * buttons. Each click handler reads the selected cell's SkillData, checks money, items or level
 * locally, and only then sends a command.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mode = DlgMsgBox.Mode;
using DelegateMsgBox = DlgMsgBox.DelegateMsgBox;
using BelraVex;

/// <summary>
/// The only private state is mSkillCells, mBranch and mIsCurBranch. The branch, refresh and
/// selection methods all read and write these three, so they must stay consistent with the tab that
/// is selected.
/// </summary>
public class DlgSkillActive : DlgPanel
{
    /// <summary>
    /// Order matters here. The skill cells are built and cached into mSkillCells before
    /// SelectCurBranch runs, because UpdateShow indexes that array. The tabs are numbered before
    /// any tab is selected.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

		ShowBranchIcon();

        _upgradeBtn.SetOnClickCallback(OnUpgradeBtnClick);
        _activeRuneBtn.SetOnClickCallback(OnActiveBtnClick);
        _unlockRuneBtn.SetOnClickCallback(OnUnlockBtnClick);
        _onkeyUpgradeBtn.SetOnClickCallback(OnOnekeyUpgradeBtnClick);
		_changeBranchBtn.SetOnClickCallback(OnChangeBranchBtnClick);
		RuneUpgradeBtn.SetOnClickCallback(OnRuneUpgradeBtnClick);
        if (DetailBtn != null) DetailBtn.SetOnClickCallback(DetailBtnOnClick);
        if (DetailBackBtn != null) DetailBackBtn.SetOnClickCallback(DetailBackBtnOnClick);

        _gridViewSkill.Init(OnInitSkill, OnSelectSkill);
        _gridViewSkill.UpdateView(-1);
        List<DlgGridCell> cellList = _gridViewSkill.GetCellList();
        // The array is sized from the grid's actual cell count, so UpdateShow and GetSkillCell
        // walk exactly the cells the grid created.
        mSkillCells = new DlgSkillCell[cellList.Count];
        for (int i = 0; i < cellList.Count; ++i)
        {
            mSkillCells[i] = cellList[i] as DlgSkillCell;
        }

        _gridViewTab.Init(OnSelectTab);
        List<DlgGridCell> cellList2 = _gridViewTab.GetCellList();
        for (int i = 0; i < cellList2.Count; ++i)
        {
            DlgSkillTabCell tabCell = cellList2[i] as DlgSkillTabCell;
            // Only the first two tab cells get a branch number, 1 and 2. OnSelectTab likewise
            // toggles only indices 0 and 1.
            if (i == 0)
            {
                tabCell.Init(1);
            }
            if (i == 1)
            {
                tabCell.Init(2);
            }
        }

        SelectCurBranch();
    }

    public void PlayActiveRuneTween()
    {
        // ActiveRuneTweenID defaults to 3, the same tween that playUnlockSound plays by literal.
        UEUITools.PlayTween(this.gameObject, ActiveRuneTweenID, true);
    }

    public void PlayUpgradeSkillTween()
    {
        UEUITools.PlayTween(this.gameObject, UpgradeSkillTweenID, true); 
    }

    /// <summary>
    /// Linear search that returns the first cell whose rune has the given skill ID. Cells without
    /// data are skipped, and the method returns null when nothing matches, which PlayUpgradeEffect
    /// handles.
    /// </summary>
    public DlgSkillCell GetSkillCell(int skillId)
    {
        for (int i = 0; i < mSkillCells.Length; ++i)
        {
            if (mSkillCells[i].SkillData != null && mSkillCells[i].SkillData.GetSkillID() == skillId)
            {
                return mSkillCells[i];
            }
        }
        return null;
    }

	/// <summary>
	/// Picks two sprite names from the host player's profession. For a null player or a profession
	/// outside 1 to 6, the sprites keep their current names. _professionIcon must have at least two
	/// entries.
	/// </summary>
	public void ShowBranchIcon()
	{
		UEHostPlayer player = UEGlobal.GetHostPlayer();
		if (player != null)
		{
			switch (player.Profession)
			{
				case 1:
					_professionIcon[0].spriteName = "skill_wind_ico";
					_professionIcon[1].spriteName = "skill_light_ico";
					return;
				case 2:
					_professionIcon[0].spriteName = "skill_dark_ico";
					_professionIcon[1].spriteName = "skill_fire_ico";
					return;
				case 3:
					_professionIcon[0].spriteName = "skill_fire_ico";
					_professionIcon[1].spriteName = "skill_ice_ico";
					return;
				case 4:
					_professionIcon[0].spriteName = "skill_light_ico";
					_professionIcon[1].spriteName = "skill_dark_ico";
					return;
				case 5:
					_professionIcon[0].spriteName = "skill_ice_ico";
					_professionIcon[1].spriteName = "skill_wind_ico";
					return;
				case 6:
					_professionIcon[0].spriteName = "skill_wind_ico";
					_professionIcon[1].spriteName = "skill_fire_ico";
					return;
			}
		}
	}

    /// <summary>
    /// The player's branch is mapped to a tab index by subtracting one. For example, branch 2
    /// selects tab index 1, whose callback then calls ShowBranch(2).
    /// </summary>
    public void SelectCurBranch()
    {
        int currentBranch = GetPlayerBranch();
        if (currentBranch == 0)//没有专精
        {
            // With no branch, the tab grid is not shown. ShowBranch(0) then finds the player's
            // branch also 0, so mIsCurBranch becomes true.
            ShowBranch(0);
        }
        else
        {
            _gridViewTab.Show();
            // NotSelectIfIndexSame is switched off only around this single UpdateView and is set
            // back to true right afterward.
            _gridViewTab.NotSelectIfIndexSame = false;
            _gridViewTab.UpdateView(currentBranch - 1);
            _gridViewTab.NotSelectIfIndexSame = true;
        }
    }

    /// <summary>
    /// Refreshes the branch tint, rebinds every cached cell to the rune for the viewed branch, and
    /// sets the branch-change and one-key buttons. It depends on mBranch and mIsCurBranch already
    /// being set.
    /// </summary>
    public void UpdateShow()
    {
        SetBranchColor();
        for (int index = 0; index < mSkillCells.Length; index++)
        {
            // Cell index maps to rune position with a gap: index 0 reads position 0, and every
            // later index reads index plus 2. So index 1 reads position 3 and index 4 reads
            // position 6, and positions 1 and 2 are never read here.
            int pos = index;
            if (index >= 1)
            {
                pos += 2;
            }
            UESkillRune skillRune = UEGlobal.GetSkillRuneMan() == null ? null : UEGlobal.GetSkillRuneMan().GetSkillRune(mBranch, pos);
            if (skillRune == null)
            {
                // A missing rune is only logged. The null is still passed to the cell, and
                // OnSelectSkill later shows "Error" for a cell whose data is not initialised.
                UELogMan.LogError("skillRune == null, _branch == " + mBranch, LoggerFile.LF_DEFAULT);
            }
            mSkillCells[index].Init(skillRune, mIsCurBranch);
        }
        _gridViewSkill.UpdateView(-1);
        // On the player's own branch, both the change button and ChangeTips are hidden. On another
        // branch, exactly one of them shows, depending on CanChangeBranch.
        _changeBranchBtn.Show(!mIsCurBranch && UEGlobal.CanChangeBranch());
        if (ChangeTips != null)
        {
            ChangeTips.SetActive(!mIsCurBranch && !UEGlobal.CanChangeBranch());

        }



        // The one-key button appears only on the player's own branch. It is then hidden again if
        // the cell still selected at this moment holds a rune.
        _onkeyUpgradeBtn.Show(mIsCurBranch);
        if (_gridViewSkill != null)
        {
            DlgSkillCell cell = _gridViewSkill.GetSelectedCell() as DlgSkillCell;
            if (cell != null && cell.SkillData != null && cell.SkillData.IsRune())
            {
                _onkeyUpgradeBtn.Show(false);
            }
        }
    }

    /// <summary>
    /// Plays the upgrade tween, then attaches at most one UI effect to the matching cell. Node 2 is
    /// tried only when node 1 is missing or _effectPath1 is empty, and node 3 only when node 2
    /// fails the same way. If no cell has this skill ID, only the tween plays.
    /// </summary>
    public void PlayUpgradeEffect(int skillID)
    {
        PlayUpgradeSkillTween();

        DlgSkillCell cell = GetSkillCell(skillID);
        if (cell != null)
        {
            Transform effPos1 = cell.transform.Find("EffectNode1");
            if (effPos1 != null && !string.IsNullOrEmpty(_effectPath1))
            {
                UEGlobal.AddUIEffect(_effectPath1, effPos1);
            }
            else
            {
                Transform effPos2 = cell.transform.Find("EffectNode2");
                if (effPos2 != null && !string.IsNullOrEmpty(_effectPath2))
                {
                    UEGlobal.AddUIEffect(_effectPath2, effPos2);
                }
                else
                {
                    Transform effPos3 = cell.transform.Find("EffectNode3");
                    if (effPos3 != null && !string.IsNullOrEmpty(_effectPath3))
                    {
                        UEGlobal.AddUIEffect(_effectPath3, effPos3);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Highlights the chosen tab and hides the highlight on the other of the two tabs. The rune
    /// upgrade panel is hidden before ShowBranch; OnSelectSkill shows it again only for an unlocked
    /// rune on the player's branch.
    /// </summary>
    void OnSelectTab(DlgGridCell item, int index)
    {
        DlgSkillTabCell tab = item as DlgSkillTabCell;
        tab._nameAndBg.SetActive(true);
        UpgradeRuneObj.gameObject.SetActive(false);
        for (int i = 0; i < 2; ++i)
        {
            if (index != i)
            {
                DlgSkillTabCell tab2 = _gridViewTab.GetCell(i) as DlgSkillTabCell;
                tab2._nameAndBg.SetActive(false);
            }
        }
        ShowBranch(tab._branch);
    }

    /// <summary>
    /// mBranch and mIsCurBranch must be set before UpdateShow reads them. Selecting cell 0
    /// afterwards makes the detail area describe a cell of the new branch rather than the old one.
    /// </summary>
    void ShowBranch(int branch)
    {
        mBranch = branch;
        int currentBranch = GetPlayerBranch();
        mIsCurBranch = currentBranch == mBranch;
        UpdateShow();
        _gridViewSkill.SelectCell(0);
    }

    /// <summary>
    /// Does nothing when GetBranchEffect finds no entry. Null widgets in the array are skipped.
    /// </summary>
    void SetBranchColor()
    {
        BranchEffect effect = GetBranchEffect();
        if (effect == null)
        {
            return;
        }
        for (int index = 0; index < BranchColorWidgets.Length; index++)
        {
            if (BranchColorWidgets[index] != null)
            {
                BranchColorWidgets[index].color = effect.color;
            }
        }
    }

    /// <summary>
    /// The index comes from the host player's profession combined with the viewed branch, through
    /// GetProfRealBranch. It returns null if BranchEffects is unset or the index falls outside the
    /// array.
    /// </summary>
    public BranchEffect GetBranchEffect()
    {
        int effectType = UEPlayerUtil.GetProfRealBranch(UEGlobal.GetHostPlayer().Profession, mBranch);
        if (BranchEffects != null && effectType >= 0 && effectType < BranchEffects.Length)
        {
            return BranchEffects[effectType];
        }
        return null;
    }

    public void OnInitSkill(DlgGridCell cell, int index)
    {
    }

    /// <summary>
    /// Rebuilds the whole detail area for the chosen cell. Cost labels are always filled, then
    /// every action button is hidden. From there, only the player's own branch goes on to decide
    /// which single action button to show.
    /// </summary>
    void OnSelectSkill(DlgGridCell cell, int index)
    {
        DlgSkillCell skillCell = cell as DlgSkillCell;
        if (skillCell == null || !skillCell.IsDataInited())
        {
            if (_desc != null)
            {
                // A null or uninitialised cell leaves every other widget as it was and shows only
                // this text.
                _desc.text = "Error";
            }
            return;
        }
        UESkillRune skillRune = skillCell.SkillData;
        UEHostTreasure ht = UEGlobal.GetHostTreasure();
        if (skillRune == null || ht == null)
        {
            return;
        }

        if (_upgradeCostMoney != null)
        {
            _upgradeCostMoney.text = skillRune.GetUpgradeCostMoney().ToString();
            // Display checks pass false as the second argument of CheckMoney, while the click
            // handlers pass true. Affordable costs are shown white and others red.
            _upgradeCostMoney.color = ht.CheckMoney(skillRune.GetUpgradeCostMoney(), false) ? Color.white : Color.red;
        }
        if (UpgradeRuneCostMoney != null)
        {
            UpgradeRuneCostMoney.text = skillRune.GetUpgradeCostMoney().ToString();
            UpgradeRuneCostMoney.color = ht.CheckMoney(skillRune.GetUpgradeCostMoney(), false) ? Color.white : Color.red;
        }
        if (_unlockCostMoney != null)
        {
            _unlockCostMoney.text = skillRune.GetUnlockCostMoney().ToString();
            _unlockCostMoney.color = ht.CheckMoney(skillRune.GetUnlockCostMoney(), false) ? Color.white : Color.red;
        }
        if (_unlockCostItem != null)
        {
            _unlockCostItem.SetItem(skillRune.GetUnlockCostItemId());
        }
        if (_unlockCostItemButton != null)
        {
            _unlockCostItemButton.SetOnClickCallback(ItemBtnOnClick);
        }
        if (RuneUpgradeCostItemBtn != null)
        {
            RuneUpgradeCostItemBtn.SetOnClickCallback(RuneUpgradeItemBtnOnClick);
        }
        if (_unlockCostItemNum != null)
        {
            UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
            int num = pack.GetItemTotalNum(skillRune.GetUnlockCostItemId());
            // Shows owned over needed. For example, holding 3 of 5 required items gives "3/5" in
            // red, and holding 5 or more turns it white.
            _unlockCostItemNum.text = num + "/" + skillRune.GetUnlockCostItemNum();
            _unlockCostItemNum.color = (skillRune.GetUnlockCostItemNum() > num) ? Color.red : Color.white;
        }
        if (ActiveRuneMarkBtn != null)
        {
            ActiveRuneMarkBtn.gameObject.SetActive(false);
        }
        if (_lockLabel != null)
        {
            _lockLabel.text = string.Format(UEGlobal.GetString("LV_OPEN"), skillRune.GetUnlockLevel().ToString());
        }

        string desc, compDesc, name, atkType, actionName, otherDesc, moreInfo;
		bool enableMoreInfo;
		skillRune.GetDesc(out desc, out compDesc, out name, out atkType, out actionName, out otherDesc, out enableMoreInfo, out moreInfo);
        if (DetailBtn != null)
            DetailBtn.Show(enableMoreInfo);
        // The detail view is collapsed on every new selection. The detail button appears only when
        // GetDesc reports more info.
        ShowDetail(false);
        if (MoreInfoTextView != null)
        {
            MoreInfoTextView.SetText(moreInfo);
        }
        
        if (!string.IsNullOrEmpty(actionName))
        {
            // A named action is previewed when GetDesc supplies one. Otherwise the preview is
            // chosen from the branch, button ID and rune position.
            _skillPreview.PlayActionName(actionName);
        }
        else
        {
            _skillPreview.PlaySkillPreview(mBranch, skillRune.btnId, skillRune.runePos);
        }
        

        if (_desc != null)
        {
            _desc.text = desc;
        }
        if (_compDesc != null)
        {
            _compDesc.text = compDesc;
        }
        if (_name != null)
        {
            _name.text = name;
            UIUtility.AppendDebugID(_name, skillRune.GetSkillID());
        }
        if (_lv != null)
        {
            _lv.text = UIUtility.GetLevelText(skillRune.GetSkillLevel());
        }
        if (_attackType != null)
        {
            _attackType.text = atkType;
        }
        if (_posIcon != null)
        {
            UEUITools.SetSpriteName(_posIcon, GetPosIconName(skillRune.btnId));
        }


        if (_activeRuneBtn != null)
        {
            _activeRuneBtn.Show(false);
        }
        if (_unlockRuneBtn != null)
        {
            _unlockRuneBtn.Show(false);
        }
        if (_lockBtn != null)
        {
            _lockBtn.Show(false);
        }

        if (_upgradeBtn != null)
        {
            _upgradeBtn.Show(false);
        }

        if (TipRuneObj != null)
        {
            TipRuneObj.SetActive(false);
        }
        if (TipSkillObj != null)
        {
            TipSkillObj.SetActive(false);
        }
        // On a branch other than the player's, the panel is view-only. The early return leaves all
        // action buttons hidden.
        if (!mIsCurBranch)
        {
            return;
        }

        if (UpgradeRuneObj != null)
        {
            UpgradeRuneObj.gameObject.SetActive(false);
        }
        if (_onkeyUpgradeBtn != null)
        {
            _onkeyUpgradeBtn.Show(mIsCurBranch);
        }

        if (RuneUpgradeCostItem != null)
        {
            RuneUpgradeCostItem.SetItem((uint)skillRune.GetUpgradeCostItemID());
        }
        if (RuneUpgradeCostItemNum != null)
        {
            UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
            int num = pack.GetItemTotalNum((uint)skillRune.GetUpgradeCostItemID());

            RuneUpgradeCostItemNum.text = num + "/" + skillRune.GetUpgradeCostItemNum();
            RuneUpgradeCostItemNum.color = (skillRune.GetUpgradeCostItemNum() > num) ? Color.red : Color.white;
        }

        // For runes, the one-key button is hidden. An unlocked rune shows the upgrade panel plus
        // either the activate button or the active mark, and the upgrade button is hidden at max
        // level. A locked rune shows the lock button while the player's level is below its unlock
        // level, and the unlock button otherwise.
        if (skillRune.IsRune())
        {
            if (_onkeyUpgradeBtn != null)
            {
                _onkeyUpgradeBtn.Show(false);
            }

            if (!skillRune.IsLocked())
            {
                if (UpgradeRuneObj != null)
                {
                    UpgradeRuneObj.gameObject.SetActive(true);
                }
                if (TipRuneObj != null)
                {
                    if (skillRune.IsUpgradeToMaxLevel())
                    {
                        TipRuneObj.SetActive(true);
                        RuneUpgradeBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        TipRuneObj.SetActive(false);
                        RuneUpgradeBtn.gameObject.SetActive(true);
                    }
                }

                if (!skillRune.IsActived())
                {
                    _activeRuneBtn.Show(true);
                }
                else
                {
                    _activeRuneBtn.Show(false);
                    ActiveRuneMarkBtn.gameObject.SetActive(true);
                }
            }
            else
            {
                if (skillCell.SkillData.GetUnlockLevel() > UEGlobal.GetPlayerLevel())
                {
                    _lockBtn.Show(true);
                }
                else
                {
                    _unlockRuneBtn.Show(true);
                }
            }
        }
        else
        {
            // For ordinary skills, a zero upgrade cost also shows TipSkillObj. The upgrade button
            // is shown in every case.
            if (skillRune.GetUpgradeCostMoney() == 0 && TipSkillObj != null)
            {
                TipSkillObj.SetActive(true);
            }
            _upgradeBtn.Show(true);
        }

        // A rune whose own branch is 0 shows an error notice each time it is selected, and its
        // unlock and lock buttons are hidden again after the branch above set them.
        if (skillRune.branch == 0 && skillRune.IsRune())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("RUNE_FUNC_LOCKED"), DlgTipMan.MessageType.ERROR);
            _unlockRuneBtn.Show(false);
            _lockBtn.Show(false);
            return;
        }
    }
    /// <summary>
    /// Button IDs are zero-based while the sprite names are one-based, so btnID 0 gives
    /// "skill_skillPosition1_ico".
    /// </summary>
    string GetPosIconName(int btnID)
    {
        return string.Format("skill_skillPosition{0}_ico",btnID + 1);
    }
    /// <summary>
    /// Refuses the upgrade when the skill level has reached the host player's level; for example, a
    /// level-30 skill with a level-30 player is refused. It then sends the learn command only if
    /// CheckMoney passes with its second argument true.
    /// </summary>
    void OnUpgradeBtnClick()
    {
        DlgSkillCell skillCell = _gridViewSkill.GetSelectedCell() as DlgSkillCell;
        UEHostTreasure ht = UEGlobal.GetHostTreasure();
        if (skillCell != null && ht != null)
        {
            if (skillCell.SkillData.GetSkillLevel() >= UEGlobal.GetHostPlayer().Level)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SKILL_ACHIVE_MAX_LIMIT"), DlgTipMan.MessageType.ERROR);
                return;
            }
            if (ht.CheckMoney(skillCell.SkillData.GetUpgradeCostMoney(), true))
            {
                UEC2SCmd.CmdLearnSkill((int)skillCell.SkillData.GetSkillID(), false, false);
            }
        }
    }

    /// <summary>
    /// Checks run in this order: player-level cap, rune max level, money, and item count. Only the
    /// item shortage gets its own notice here.
    /// </summary>
    void OnRuneUpgradeBtnClick()
    {
        DlgSkillCell skillCell = _gridViewSkill.GetSelectedCell() as DlgSkillCell;
        if (skillCell != null)
        {
            if (skillCell.SkillData.GetSkillLevel() >= UEGlobal.GetHostPlayer().Level)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("RUNNE_ACHIVE_MAX_LIMIT"), DlgTipMan.MessageType.ERROR);
                return;
            }

            if (skillCell.SkillData.IsUpgradeToMaxLevel())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("RUNNE_UPGRADE_MAX_LIMIT"), DlgTipMan.MessageType.ERROR);
                return;
            }
            if (UEGlobal.GetHostTreasure() != null && UEGlobal.GetHostTreasure().CheckMoney(skillCell.SkillData.GetUpgradeCostMoney(), true))
            {
                UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
                int num = pack.GetItemTotalNum((uint)skillCell.SkillData.GetUpgradeCostItemID());
                if (num >= skillCell.SkillData.GetUpgradeCostItemNum())
                {
                    UEC2SCmd.CmdLearnSkill((int)skillCell.SkillData.GetSkillID(), false, false);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_NOTIFY_NOT_ENOUGH_ITEM"), DlgTipMan.MessageType.ERROR);
                }
            }
        }
    }

    /// <summary>
    /// Sends the default skill ID together with the rune position and skill type, not the current
    /// skill ID.
    /// </summary>
    void OnActiveBtnClick()
    {
        DlgSkillCell skillCell = _gridViewSkill.GetSelectedCell() as DlgSkillCell;
        if (skillCell != null)
        {
            UEC2SCmd.CmdActivateRuneSkill(skillCell.SkillData.GetDefaultSkillID(), skillCell.SkillData.runePos, skillCell.SkillData.skillType);
        }
    }

    /// <summary>
    /// Money is checked first, then items, then the unlock level through CheckPlayerLevel. The same
    /// learn command as the upgrade is used, with the first flag set to true.
    /// </summary>
    void OnUnlockBtnClick()
    {
        DlgSkillCell skillCell = _gridViewSkill.GetSelectedCell() as DlgSkillCell;

        UEHostTreasure ht = UEGlobal.GetHostTreasure();
        if (skillCell != null && ht != null &&
            ht.CheckMoney(skillCell.SkillData.GetUnlockCostMoney(), true))
        {
            UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
            int num = pack.GetItemTotalNum(skillCell.SkillData.GetUnlockCostItemId());
            if (skillCell.SkillData.GetUnlockCostItemNum() <= num)
            {
                if (UIUtility.CheckPlayerLevel(skillCell.SkillData.GetUnlockLevel()))
                {
                    UEC2SCmd.CmdLearnSkill((int)skillCell.SkillData.GetSkillID(), true, false);
                }
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("RUNE_NOT_ENOUGH"), DlgTipMan.MessageType.ERROR);
            }
        }
    }

    /// <summary>
    /// Simulates upgrading the five upgrade buttons of the viewed branch through the rune manager.
    /// totalMoneyCost starts at the player's money and is passed by reference to every call, so
    /// afterwards Money minus totalMoneyCost is the amount shown to the player. For example,
    /// starting at 1000 and ending at 400 shows 600.
    /// </summary>
    void OnOnekeyUpgradeBtnClick()
    {
        UESkillRuneMan man = UEGlobal.GetSkillRuneMan();
        UEHostTreasure ht = UEGlobal.GetHostTreasure();
        if (man != null && ht != null)
        {
            long totalMoneyCost = ht.Money;
            int[] skilllID = new int[5] { 0, 0, 0, 0, 0 };
            int[] upgradeResultPos = new int[5] { -1, -1, -1, -1, -1 };

            // Each pass calls buttons 0 to 4 in order and moves to the next button only on result
            // 0 or 1. Any other result breaks out of the loop at once. A pass where every button
            // returns 0 or 1 starts another pass.
            while (upgradeResultPos[0] != 1 ||
                  upgradeResultPos[1] != 1 ||
                  upgradeResultPos[2] != 1 ||
                  upgradeResultPos[3] != 1 ||
                  upgradeResultPos[4] != 1) //当5个升级按钮都为1时，说明5个按钮都无法升级，退出循环  
            {
                if ((upgradeResultPos[0] = man.UpgradeCostMoney(mBranch, 0, ref skilllID[0], ref totalMoneyCost)) == 0 || upgradeResultPos[0] == 1)
                {
                    if ((upgradeResultPos[1] = man.UpgradeCostMoney(mBranch, 1, ref skilllID[1], ref totalMoneyCost)) == 0 || upgradeResultPos[1] == 1)
                    {
                        if ((upgradeResultPos[2] = man.UpgradeCostMoney(mBranch, 2, ref skilllID[2], ref totalMoneyCost)) == 0 || upgradeResultPos[2] == 1)
                        {
                            if ((upgradeResultPos[3] = man.UpgradeCostMoney(mBranch, 3, ref skilllID[3], ref totalMoneyCost)) == 0 || upgradeResultPos[3] == 1)
                            {
                                if ((upgradeResultPos[4] = man.UpgradeCostMoney(mBranch, 4, ref skilllID[4], ref totalMoneyCost)) == 0 || upgradeResultPos[4] == 1)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }
                break;
            }

            // The arrays start at -1, so this case fires when button 0 returns -1 on the first
            // pass. The break then leaves buttons 1 to 4 uncalled and still at -1.
            if (upgradeResultPos[0] == -1 && upgradeResultPos[1] == -1 && upgradeResultPos[2] == -1 && upgradeResultPos[3] == -1 && upgradeResultPos[4] == -1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("UPGRADE_SKILL_FAILED"), DlgTipMan.MessageType.ERROR);
                return;
            }
            else if (upgradeResultPos[0] == 2 && skilllID[0] == 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_MONEY"), DlgTipMan.MessageType.ERROR);
                return;
            }
            else if (upgradeResultPos[0] == 1 && upgradeResultPos[2] == 1 && upgradeResultPos[1] == 1
                && upgradeResultPos[3] == 1 && upgradeResultPos[4] == 1 && skilllID[0] == 0 && skilllID[1] == 0
                && skilllID[2] == 0 && skilllID[3] == 0 && skilllID[4] == 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ALL_SKILLS_ACHIEVE_MAX_LEVEL"), DlgTipMan.MessageType.ERROR);
                return;
            }
            else if ((ht.Money - totalMoneyCost) <= 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ONKEY_UPGRADE_COST_FAILED"), DlgTipMan.MessageType.ERROR);
                return;
            }
            // The confirmation shows only the simulated amount. CallbackOnKeyUpgrad then sends a
            // batch command that takes no arguments from this simulation.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, string.Format(UEGlobal.GetString("ONKEY_UPGRADE_COST"), (ht.Money - totalMoneyCost)),
                   string.Empty, CallbackOnKeyUpgrad);
        }
    }

    private class SkillUpgrade
    {
        public int skillId { get; set; }
        public SkillExpTypes.SKILL_LEARN skillLearn { get; set; }
        public int level { get; set; }
    }

    /// <summary>
    /// Only the OK button sends the batch learn command. The extra info arguments are ignored.
    /// </summary>
    public void CallbackOnKeyUpgrad(DlgMsgBox.MB_BUTTON btn, object info1 = null,
                                        object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.CmdBatchLearnSkill();
        }
    }
    void OnChangeBranchBtnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgSwitchProf>();
    }

    /// <summary>
    /// 0 means no branch, as SelectCurBranch treats it. 1 and 2 match the numbers given to the two
    /// tabs.
    /// </summary>
    int GetPlayerBranch()
    {
        return UEGlobal.GetHostPlayer().Branch;
    }

    /// <summary>
    /// Re-selecting the current index rebuilds the detail area from current data each time the
    /// panel is shown.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        SetLayer(DlgCamLayer.UI_2D_Top);
        if (_gridViewSkill != null)
        {
            _gridViewSkill.SelectCell(_gridViewSkill.CurSelectlIndex);
        }
    }

    /// <summary>
    /// Shows the hover for the unlock cost item of the selected cell.
    /// </summary>
    void ItemBtnOnClick()
    {
        DlgSkillCell skillCell = _gridViewSkill.GetSelectedCell() as DlgSkillCell;
        UIUtility.ShowIvtrItemHover(skillCell.SkillData.GetUnlockCostItemId(), DlgEquipHover.From.Other);
    }

    public void playUnlockSound()
    {
        // Tween 3 is given as a literal, so it does not follow later changes to ActiveRuneTweenID.
        UEUITools.PlayTween(this.gameObject, 3, true);
    }

    public void playLevelUpSound()
    {
        // Tween 4 is given as a literal, so it does not follow later changes to
        // UpgradeSkillTweenID.
        UEUITools.PlayTween(this.gameObject, 4, true);
    }

    /// <summary>
    /// Shows the hover for the upgrade cost item. The ID is cast to uint, as in OnSelectSkill.
    /// </summary>
    void RuneUpgradeItemBtnOnClick()
    {
        DlgSkillCell skillCell = _gridViewSkill.GetSelectedCell() as DlgSkillCell;
        UIUtility.ShowIvtrItemHover((uint)skillCell.SkillData.GetUpgradeCostItemID(), DlgEquipHover.From.Other);
    }

    void DetailBtnOnClick()
    {
        ShowDetail(true);
    }

    void DetailBackBtnOnClick()
    {
        ShowDetail(false);
    }

    /// <summary>
    /// DetailObjs and DetailBackObjs are always set to opposite states. Null arrays and null
    /// entries are skipped.
    /// </summary>
    void ShowDetail(bool isShow)
    {
        if (DetailObjs != null)
        {
            for (int i = 0; i < DetailObjs.Length; ++i)
            {
                if (DetailObjs[i] != null)
                {
                    DetailObjs[i].SetActive(isShow);
                }
            }
        }
        if (DetailBackObjs != null)
        {
            for (int i = 0; i < DetailBackObjs.Length; ++i)
            {
                if (DetailBackObjs[i] != null)
                {
                    DetailBackObjs[i].SetActive(!isShow);
                }
            }
        }
    }

    /// <summary>
    /// Serializable so that BranchEffects can be filled per entry on the component. This class
    /// reads only color, through SetBranchColor.
    /// </summary>
    [System.Serializable]
    public class BranchEffect
    {
        public Color color;
        public string effetPathBig;
        public string effetPathSmall;
        public string effetPathLine;
    }

    public const int SKILL_CELL_COUNT = 17;

    public DlgSimpleTabView _gridViewTab;
    public DlgSimpleGridView _gridViewSkill;
    public UILabel _desc;
    public UILabel _compDesc;
    public UILabel _name;
    public UILabel _lv;
    public UILabel _attackType;
    public UISprite _topIcon;
    public UISprite _bottomIcon;
    public UISprite _posIcon;

    public DlgButton _upgradeBtn;
    public DlgButton _activeRuneBtn;
    public DlgButton _unlockRuneBtn;
    public DlgButton _lockBtn;
    public DlgButton _onkeyUpgradeBtn;
    public DlgButton _changeBranchBtn;
	public GameObject ChangeTips;

    public UILabel _upgradeCostMoney;
    public UILabel _unlockCostMoney;
    public UILabel _unlockCostItemNum;

    public DlgInventoryItem _unlockCostItem;

    public DlgButton _unlockCostItemButton;

    public DlgInventoryItem RuneUpgradeCostItem;
    public DlgButton RuneUpgradeCostItemBtn;
    public UILabel RuneUpgradeCostItemNum;
    public DlgButton RuneUpgradeBtn;

    public UILabel _unlockLabel;
    public UILabel _lockLabel;

    public GameObject TipSkillObj;
    public GameObject TipRuneObj;

    public GameObject UpgradeRuneObj;
    public DlgButton ActiveRuneMarkBtn;
    public UILabel UpgradeRuneCostMoney;

    /// <summary>
    /// The defaults match the literals 3 and 4 used by playUnlockSound and playLevelUpSound.
    /// </summary>
    public int ActiveRuneTweenID = 3;
    public int UpgradeSkillTweenID = 4;
    public DlgButton DetailBtn;
    public DlgButton DetailBackBtn;
    public DlgScrollTextView MoreInfoTextView;
    public GameObject[] DetailObjs;
    public GameObject[] DetailBackObjs;

    //专精列表里的图标
    public UISprite[] _professionIcon;

    /// <summary>
    /// Tinted with the color of the viewed branch's BranchEffect on every UpdateShow.
    /// </summary>
    public UIWidget[] BranchColorWidgets;

    /// <summary>
    /// Indexed by the value from UEPlayerUtil.GetProfRealBranch. Entries outside the array's range
    /// give no tint.
    /// </summary>
    public BranchEffect[] BranchEffects;

    public Color RuneIconUnlockColor;

    public DlgSkillPreview _skillPreview;

    /// <summary>
    /// Tried in order 1, 2, 3 by PlayUpgradeEffect, each paired with the cell child of the same
    /// number.
    /// </summary>
    public string _effectPath1;
    public string _effectPath2;
    public string _effectPath3;

    /// <summary>
    /// Filled once in OnInit. The entry at position i is rebound in UpdateShow to the rune position
    /// mapped from i.
    /// </summary>
    private DlgSkillCell[] mSkillCells;

    private int mBranch;    //客户端当前界面上显示的是第几专精的技能。
    private bool mIsCurBranch;  //客户端当前界面上显示的专精 == 玩家由服务器端记录的专精吗？

}
