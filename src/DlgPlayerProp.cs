/*
 * Shows a character-stat panel with five grids: a main list of 23 stats (rows 0 to 22) and four
 * five-row sub-lists for per-slot damage, defence, mastery and resistance. SetDisplayMode
 * registers one family of fill callbacks on every grid. In host mode the callbacks write only the
 * host player's values. In compare mode they write the observed player's value beside the host's,
 * and colour the host value by whether it is lower. A two-tab view chooses, through SelectCellBack
 * and ShowDes, which labels in each cell are visible, while selecting main-grid rows 1, 2, 17 or
 * 18 plays one tween from a pair. OnInit selects host mode, so every grid has callbacks before
 * OnShow refreshes it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// Per-panel state: mCurMode picks the callback family, mIsShowValue picks which labels are
/// visible, and mSelectedIndex filters out repeated row selections.
/// </summary>
public class DlgPlayerProp : DlgPanel
{
    /// <summary>
    /// Data source for the grids. SetDisplayMode acts only on Host and ElsePlayerCompare, so
    /// passing Error or Count changes nothing.
    /// </summary>
    public enum PropDisplayMode
    {
        /// <summary>
        /// Only the starting value of mCurMode; SetDisplayMode never stores it.
        /// </summary>
        Error = -1,
        Host = 0,
        ElsePlayerCompare,
        Count,
    }

    /// <summary>
    /// Main stat grid. Its cell index picks one of 23 stats in the fill callbacks, and its
    /// selection drives the tweens in OnSelectCallBack.
    /// </summary>
    public DlgSimpleGridView _gridView;

    /// <summary>
    /// Five-row grids whose cell index 0 to 4 reads the matching slot of the propDmg and propDef
    /// arrays.
    /// </summary>
    public DlgSimpleGridView _gridView_AttrAttck;
    public DlgSimpleGridView _gridView_AttrDefence;

    /// <summary>
    /// Five-row grids for mastery and resistance per slot 0 to 4, filled through the UEGlobal
    /// string helpers.
    /// </summary>
    public DlgSimpleGridView _gridView_AttrAttckPer;
    public DlgSimpleGridView _gridView_AttrDefencePer;

    /// <summary>
    /// Two-tab switch that reports its selection to SelectCellBack. Tab 0 shows the Value1 and
    /// Value2 labels, and tab 1 shows the Value label.
    /// </summary>
    public DlgSimpleTabView _tabView;

    /// <summary>
    /// Main-grid rows that OnSelectCallBack reacts to. The fill callbacks put the damage range on
    /// row 1 and defence on row 2.
    /// </summary>
    const int ATTR_ATTACK_INDEX = 1;
    const int ATTR_DEFENCE_INDEX = 2;

    /// <summary>
    /// Main-grid rows for attack_master (17) and attack_resist (18). Selecting them chooses whether
    /// tween 11 or tween 12 plays.
    /// </summary>
    const int ATTR_ATTACK_PERCENT_INDEX = 17;
    const int ATTR_DEFENCE_PERCENT_INDEX = 18;

    /// <summary>
    /// Last main-grid row that OnSelectCallBack handled. Because it starts at -1, the first
    /// selection of any row, row 0 included, is processed.
    /// </summary>
    int mSelectedIndex = -1;

    /// <summary>
    /// Sets up the panel once: it registers the host callbacks, hooks the tab view, and puts both
    /// tween pairs into their default state.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        // Registers the fill callbacks on all grids. On the first init mCurMode is still Error, so
        // the same-mode check cannot skip this call.
        SetDisplayMode(PropDisplayMode.Host);
        
        // SelectCellBack is registered before UpdateView(0), so the tab handler is in place when
        // tab 0 is set up.
        _tabView.Init(SelectCellBack);

        _tabView.UpdateView(0);

        // In each pair, both tweens are reset and then the first is played: 9 of the 9/10 pair and
        // 11 of the 11/12 pair. This matches the true values stored below.
        UEUITools.ResetTween(this.gameObject, 10);
        UEUITools.ResetTween(this.gameObject, 9);
        UEUITools.PlayTween(this.gameObject, 9);
        UEUITools.ResetTween(this.gameObject, 12);
        UEUITools.ResetTween(this.gameObject, 11);
        UEUITools.PlayTween(this.gameObject, 11);

        // These flags are reset to match the tweens just played. OnSelectCallBack changes them
        // only when rows 1, 2, 17 or 18 are chosen.
        mIsShowAttrAttack = true;
        mIsShowAttrAttackPer = true;
    }

    /// <summary>
    /// True after tab 0: ShowDes enables Value1 and Value2 and disables Value. False after tab 1,
    /// which reverses that.
    /// </summary>
    bool mIsShowValue = true;

    /// <summary>
    /// Record which tween of each pair was played last: true means 9 and 11, false means 10 and 12.
    /// </summary>
    bool mIsShowAttrAttack = true;
    bool mIsShowAttrAttackPer = true;

    /// <summary>
    /// Starts at Error, a value SetDisplayMode never stores, so the first Host or compare request
    /// is never skipped by the same-mode check.
    /// </summary>
    PropDisplayMode mCurMode = PropDisplayMode.Error;

    /// <summary>
    /// Re-registers the callbacks of all five grids for the requested mode. OnSelectCallBack stays
    /// the selection handler in both modes. Asking for the current mode returns at once, so the
    /// grids are not re-initialised. The compare callbacks leave cells untouched while UEObserveMan
    /// has no ExtProp.
    /// </summary>
    public void SetDisplayMode(PropDisplayMode mode)
    {
        if (mCurMode == mode)
            return;

        if (mode == PropDisplayMode.Host)
        {
            mCurMode = PropDisplayMode.Host;

            _gridView.Init(OnInitCallBack, OnSelectCallBack);
            _gridView_AttrAttck.Init(OnAttrAttackInitCallBack);
            _gridView_AttrDefence.Init(OnAttrDefenceInitCallBack);

            _gridView_AttrAttckPer.Init(OnAttrAttackPerInitCallBack);
            _gridView_AttrDefencePer.Init(OnAttrDefencePerInitCallBack);
        }
        else if (mode == PropDisplayMode.ElsePlayerCompare)
        {
            mCurMode = PropDisplayMode.ElsePlayerCompare;

            _gridView.Init(OnInitPlayerCompareCallBack, OnSelectCallBack);
            _gridView_AttrAttck.Init(OnAttrAttackCompareInitCallBack);
            _gridView_AttrDefence.Init(OnAttrDefenceCompareInitCallBack);

            _gridView_AttrAttckPer.Init(OnAttrAttackPerCompareInitCallBack);
            _gridView_AttrDefencePer.Init(OnAttrDefencePerCompareInitCallBack);
        }
    }

    /// <summary>
    /// Handles a tab change. It resets tweens 1 and 2, then plays 1 for tab 0 or 2 for tab 1, and
    /// records the choice in mIsShowValue. Any other index plays neither tween and keeps the old
    /// flag, but ShowDes still re-applies it to every cell.
    /// </summary>
    void SelectCellBack(DlgGridCell cell, int index)
    {
        UEUITools.ResetTween(this.gameObject, 1);
        UEUITools.ResetTween(this.gameObject, 2);

        switch(index)
        {
            case 0:
                UEUITools.PlayTween(this.gameObject, 1);
                mIsShowValue = true;
                break;
            case 1:
                UEUITools.PlayTween(this.gameObject, 2);
                mIsShowValue = false;
                break;
        }

        ShowDes();
    }

    /// <summary>
    /// Applies mIsShowValue to the cells of all five grids, in a fixed order from the main grid to
    /// the resistance grid. Each cell needs children named Value, Value1 and Value2. If any grid is
    /// unassigned, nothing is changed. If one grid returns a null cell list, the method stops there
    /// and leaves that grid and the later ones as they were.
    /// </summary>
    void ShowDes()
    {
        if (_gridView == null ||
            _gridView_AttrAttck == null ||
            _gridView_AttrDefence == null ||
            _gridView_AttrAttckPer == null||
            _gridView_AttrDefencePer == null)
        {
            return;
        }

        UILabel Value, Value1, Value2;

        // The three labels are looked up by child name on every pass, so a cell whose layout
        // changes is still found.
        List<DlgGridCell> list = _gridView.GetCellList();
        if (list == null)
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(list[i].gameObject, "Value");
            Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(list[i].gameObject, "Value1");
            Value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(list[i].gameObject, "Value2");
            // Value1 and Value2 are the labels the fill callbacks write: the host or observed
            // value, and in compare mode the coloured host value.
            if (mIsShowValue)
            {
                Value1.enabled = Value2.enabled = true;
                Value.enabled = false;
            }
            else
            {
                Value1.enabled = Value2.enabled = false;
                Value.enabled = true;
            }
        }

        // The four sub-grids repeat the main grid's toggle with the same rule.
        List<DlgGridCell> attrAttckList = _gridView_AttrAttck.GetCellList();
        if (attrAttckList == null)
            return;

        for (int i = 0; i < attrAttckList.Count; ++i)
        {
            Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrAttckList[i].gameObject, "Value");
            Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrAttckList[i].gameObject, "Value1");
            Value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrAttckList[i].gameObject, "Value2");
            if (mIsShowValue)
            {
                Value1.enabled = Value2.enabled = true;
                Value.enabled = false;
            }
            else
            {
                Value1.enabled = Value2.enabled = false;
                Value.enabled = true;
            }
        }

        List<DlgGridCell> attrDefenceList = _gridView_AttrDefence.GetCellList();
        if (attrDefenceList == null)
            return;

        for (int i = 0; i < attrDefenceList.Count; ++i)
        {
            Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrDefenceList[i].gameObject, "Value");
            Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrDefenceList[i].gameObject, "Value1");
            Value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrDefenceList[i].gameObject, "Value2");
            if (mIsShowValue)
            {
                Value1.enabled = Value2.enabled = true;
                Value.enabled = false;
            }
            else
            {
                Value1.enabled = Value2.enabled = false;
                Value.enabled = true;
            }
        }

        List<DlgGridCell> attrAttckPerlist = _gridView_AttrAttckPer.GetCellList();
        if (attrAttckPerlist == null)
            return;

        for (int i = 0; i < attrAttckPerlist.Count; ++i)
        {
            Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrAttckPerlist[i].gameObject, "Value");
            Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrAttckPerlist[i].gameObject, "Value1");
            Value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrAttckPerlist[i].gameObject, "Value2");
            if (mIsShowValue)
            {
                Value1.enabled = Value2.enabled = true;
                Value.enabled = false;
            }
            else
            {
                Value1.enabled = Value2.enabled = false;
                Value.enabled = true;
            }
        }

        List<DlgGridCell> attrDefencePerlist = _gridView_AttrDefencePer.GetCellList();
        if (attrDefencePerlist == null)
            return;

        for (int i = 0; i < attrDefencePerlist.Count; ++i)
        {
            Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrDefencePerlist[i].gameObject, "Value");
            Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrDefencePerlist[i].gameObject, "Value1");
            Value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrDefencePerlist[i].gameObject, "Value2");
            if (mIsShowValue)
            {
                Value1.enabled = Value2.enabled = true;
                Value.enabled = false;
            }
            else
            {
                Value1.enabled = Value2.enabled = false;
                Value.enabled = true;
            }
        }
    }

    /// <summary>
    /// Asks all five grids to update with -1 each time the panel is shown. The cell contents then
    /// come from whichever callbacks SetDisplayMode registered last, read from current host and
    /// observed data.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        _gridView.UpdateView(-1);
        _gridView_AttrAttck.UpdateView(-1);
        _gridView_AttrDefence.UpdateView(-1);

        _gridView_AttrAttckPer.UpdateView(-1);
        _gridView_AttrDefencePer.UpdateView(-1);
    }

    /// <summary>
    /// Host-mode fill for one main-grid cell. It writes a single host stat into the Value1 label
    /// and clears Value2. If the host player or its ExtProp is missing, the cell is left untouched.
    /// An index outside 0 to 22 only clears Value2.
    /// </summary>
    public void OnInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        // The local names are shifted: Value holds the Value1 child, and Value1 holds the Value2
        // child. The compare callbacks use the same mapping.
        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");


        switch (index)
        {
            case 0:
                Value.text = hostPlayer.MaxHP.ToString();
                break;
            case 1:
                // Damage is shown as a range; for example, dmgLow 30 and dmgHigh 45 give 30-45.
                Value.text = hostPlayer.ExtProp.dmgLow + "-" + hostPlayer.ExtProp.dmgHigh;
                break;
            case 2:
                Value.text = hostPlayer.ExtProp.def.ToString();
                break;
            case 3:
                Value.text = hostPlayer.ExtProp.attack.ToString();
                break;
            case 4:
                Value.text = hostPlayer.ExtProp.armor.ToString();
                break;
            case 5:
                Value.text = hostPlayer.ExtProp.luckDmgRate.ToString();
                break;
            case 6:
                Value.text = hostPlayer.ExtProp.critRate.ToString();
                break;
            case 7:
                Value.text = hostPlayer.ExtProp.impairCritRate.ToString();
                break;
            case 8:
                // Ratios are shown as percentages; for example, a critDmgRatio of 1.5 becomes
                // 150%.
                Value.text = (hostPlayer.ExtProp.critDmgRatio * 100).ToString() + "%";
                break;
            case 9:
                Value.text = (hostPlayer.ExtProp.impairCritDmgRatio * 100).ToString() + "%";
                break;
            case 10:
                // Row 10 uses hpGen[1] and row 11 uses hpGen[0], and the compare callback keeps
                // this order. The localized SPEED_UNIT_HP string is used as a format string, with
                // the value as argument 0.
                Value.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), hostPlayer.ExtProp.hpGen[1].ToString());
                break;
            case 11:
                Value.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), hostPlayer.ExtProp.hpGen[0].ToString());
                break;
            case 12:
                Value.text = hostPlayer.ExtProp.strength.ToString();
                break;
            case 13:
                Value.text = hostPlayer.ExtProp.agility.ToString();
                break;
            case 14:
                Value.text = hostPlayer.ExtProp.intelligence.ToString();
                break;
            case 15:
                Value.text = hostPlayer.ExtProp.belief.ToString();
                break;
            case 16:
                Value.text = hostPlayer.ExtProp.constitution.ToString();
                break;
            case 17:
                // Mastery and resistance are formatted with UEGlobal.GetMasterOrResistString
                // instead of ToString.
                Value.text = UEGlobal.GetMasterOrResistString(hostPlayer.ExtProp.attack_master);
                break;
            case 18:
                Value.text = UEGlobal.GetMasterOrResistString(hostPlayer.ExtProp.attack_resist);
                break;
            case 19:
                Value.text = hostPlayer.ExtProp.rout.ToString();
                break;
            case 20:
                Value.text = hostPlayer.ExtProp.block.ToString();
                break;
            case 21:
                Value.text = hostPlayer.ExtProp.impale.ToString();
                break;
            case 22:
                Value.text = hostPlayer.ExtProp.fortitude.ToString();
                break;
        }

        // Value2 is cleared for every index, so coloured host text left by the compare callbacks
        // is removed.
        Value1.text = string.Empty;
    }

    /// <summary>
    /// Main-grid selection handler for both modes. It does nothing while host data is missing, and
    /// ignores a repeat selection of the same row. Rows other than 1, 2, 17 and 18 only update
    /// mSelectedIndex. A handled row resets both tweens of its pair, plays one of them, and stores
    /// which one in the matching flag.
    /// </summary>
    public void OnSelectCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        // mSelectedIndex is set only after the host check, so a selection made while host data is
        // missing is not remembered and will run in full on the next call.
        if (index == mSelectedIndex)
            return;

        mSelectedIndex = index;

        switch (index)
        {
            // Row 1 plays tween 9 and row 2 plays tween 10. Rows 17 and 18 do the same with 11 and
            // 12, and mIsShowAttrAttackPer records the choice.
            case ATTR_ATTACK_INDEX:
                mIsShowAttrAttack = true;
                UEUITools.ResetTween(this.gameObject, 10);
                UEUITools.ResetTween(this.gameObject, 9);
                UEUITools.PlayTween(this.gameObject, 9);
                break;
            case ATTR_DEFENCE_INDEX:
                mIsShowAttrAttack = false;
                UEUITools.ResetTween(this.gameObject, 10);
                UEUITools.ResetTween(this.gameObject, 9);
                UEUITools.PlayTween(this.gameObject, 10);
                break;
            case ATTR_ATTACK_PERCENT_INDEX:
                mIsShowAttrAttackPer = true;
                UEUITools.ResetTween(this.gameObject, 12);
                UEUITools.ResetTween(this.gameObject, 11);
                UEUITools.PlayTween(this.gameObject, 11);
                break;
            case ATTR_DEFENCE_PERCENT_INDEX:
                mIsShowAttrAttackPer = false;
                UEUITools.ResetTween(this.gameObject, 12);
                UEUITools.ResetTween(this.gameObject, 11);
                UEUITools.PlayTween(this.gameObject, 12);
                break;
        }
    }

    #region 我的数值

    #region 我的攻防

    /// <summary>
    /// Host-mode fill for the attack sub-grid: row i shows propDmg[i] for i from 0 to 4, and Value2
    /// is cleared. A missing label is skipped, and an index above 4 leaves Value1 unchanged.
    /// </summary>
    public void OnAttrAttackInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    Value.text = hostPlayer.ExtProp.propDmg[0].ToString();
                    break;
                case 1:
                    Value.text = hostPlayer.ExtProp.propDmg[1].ToString();
                    break;
                case 2:
                    Value.text = hostPlayer.ExtProp.propDmg[2].ToString();
                    break;
                case 3:
                    Value.text = hostPlayer.ExtProp.propDmg[3].ToString();
                    break;
                case 4:
                    Value.text = hostPlayer.ExtProp.propDmg[4].ToString();
                    break;
            }
        }

        if (Value1 != null)
        {
            Value1.text = string.Empty;
        }
    }

    /// <summary>
    /// Same as the attack fill, but row i shows propDef[i].
    /// </summary>
    public void OnAttrDefenceInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    Value.text = hostPlayer.ExtProp.propDef[0].ToString();
                    break;
                case 1:
                    Value.text = hostPlayer.ExtProp.propDef[1].ToString();
                    break;
                case 2:
                    Value.text = hostPlayer.ExtProp.propDef[2].ToString();
                    break;
                case 3:
                    Value.text = hostPlayer.ExtProp.propDef[3].ToString();
                    break;
                case 4:
                    Value.text = hostPlayer.ExtProp.propDef[4].ToString();
                    break;
            }
        }

        if (Value1 != null)
        {
            Value1.text = string.Empty;
        }
    }

    #endregion

    #region 我的攻防百分比

    /// <summary>
    /// Host-mode mastery fill. The text for slot i comes from UEGlobal.GetHostMatsterStr(i), so the
    /// hostPlayer fetched here serves only as the early-return guard.
    /// </summary>
    public void OnAttrAttackPerInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    Value.text = UEGlobal.GetHostMatsterStr(0);
                    break;
                case 1:
                    Value.text = UEGlobal.GetHostMatsterStr(1);
                    break;
                case 2:
                    Value.text = UEGlobal.GetHostMatsterStr(2);
                    break;
                case 3:
                    Value.text = UEGlobal.GetHostMatsterStr(3);
                    break;
                case 4:
                    Value.text = UEGlobal.GetHostMatsterStr(4);
                    break;
            }
        }

        if (Value1 != null)
        {
            Value1.text = string.Empty;
        }
    }

    /// <summary>
    /// Host-mode resistance fill. It works like the mastery fill, with UEGlobal.GetHostResistStr(i)
    /// for slot i.
    /// </summary>
    public void OnAttrDefencePerInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    Value.text = UEGlobal.GetHostResistStr(0);
                    break;
                case 1:
                    Value.text = UEGlobal.GetHostResistStr(1);
                    break;
                case 2:
                    Value.text = UEGlobal.GetHostResistStr(2);
                    break;
                case 3:
                    Value.text = UEGlobal.GetHostResistStr(3);
                    break;
                case 4:
                    Value.text = UEGlobal.GetHostResistStr(4);
                    break;
            }
        }

        if (Value1 != null)
        {
            Value1.text = string.Empty;
        }
    }

    #endregion

    #endregion

    #region 查询其他玩家数值

    #region 比较玩家属性值

    /// <summary>
    /// Compare-mode fill for one main-grid cell. The observed player's value goes into the Value1
    /// label as plain text, and the host's value, coloured by setLabelColor, goes into Value2. Host
    /// stats come from UEGlobal.GetHostPlayer and the other player's from
    /// UEObserveMan.Get().ExtProp. If either is null, the cell is left untouched.
    /// </summary>
    public void OnInitPlayerCompareCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UEHostDef.HostProp other = UEObserveMan.Get().ExtProp;
        if (other == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        // Tween 3 is restarted on both labels each time the cell is filled.
        UEUITools.ResetTween(Value.gameObject, 3);
        UEUITools.ResetTween(Value1.gameObject, 3);
        UEUITools.PlayTween(Value, 3);
        UEUITools.PlayTween(Value1, 3);

        if (Value == null || Value1 == null)
            return;
        // For single-value rows, isResult is true when the host value is strictly lower, which
        // colours it red. Equal values are coloured green.
        bool isResult = false;

        switch (index)
        {
            case 0:
                // MaxHP is read from UEObserveMan.Get() itself, not from its ExtProp.
                isResult = hostPlayer.MaxHP < UEObserveMan.Get().MaxHP;
                Value1.text = setLabelColor(isResult, hostPlayer.MaxHP.ToString());
                Value.text = UEObserveMan.Get().MaxHP.ToString();
                break;
            case 1:
                // Each end of the range is coloured on its own. For example, host 30-45 against
                // 40-40 gives [ff0000]30[-]-[00ff00]45[-].
                Value1.text = setLabelColor(hostPlayer.ExtProp.dmgLow < other.dmgLow, hostPlayer.ExtProp.dmgLow.ToString())
                            + "-" + 
                            setLabelColor(hostPlayer.ExtProp.dmgHigh < other.dmgHigh, hostPlayer.ExtProp.dmgHigh.ToString());
                Value.text = other.dmgLow + "-" + other.dmgHigh;
                break;
            case 2:
                isResult = hostPlayer.ExtProp.def < other.def;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.def.ToString());
                Value.text = other.def.ToString();
                break;
            case 3:
                isResult = hostPlayer.ExtProp.attack < other.attack;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.attack.ToString());

                Value.text = other.attack.ToString();
                break;
            case 4:
                isResult = hostPlayer.ExtProp.armor < other.armor;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.armor.ToString());

                Value.text = other.armor.ToString();
                break;
            case 5:
                isResult = hostPlayer.ExtProp.luckDmgRate < other.luckDmgRate;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.luckDmgRate.ToString());

                Value.text = other.luckDmgRate.ToString();
                break;
            case 6:
                isResult = hostPlayer.ExtProp.critRate < other.critRate;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.critRate.ToString());

                Value.text = other.critRate.ToString();
                break;
            case 7:
                isResult = hostPlayer.ExtProp.impairCritRate < other.impairCritRate;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.impairCritRate.ToString());

                Value.text = other.impairCritRate.ToString();
                break;
            case 8:
                // The comparison uses the raw ratios; only the shown text is multiplied by 100.
                isResult = hostPlayer.ExtProp.critDmgRatio < other.critDmgRatio;
                Value1.text = setLabelColor(isResult, (hostPlayer.ExtProp.critDmgRatio * 100).ToString() + "%");

                Value.text = (other.critDmgRatio * 100).ToString() + "%";
                break;
            case 9:
                isResult = hostPlayer.ExtProp.impairCritDmgRatio < other.impairCritDmgRatio;
                Value1.text = setLabelColor(isResult, (hostPlayer.ExtProp.impairCritDmgRatio * 100).ToString() + "%");

                Value.text = (other.impairCritDmgRatio * 100).ToString() + "%";
                break;
            case 10:
                // Row 10 compares hpGen[1], matching the host-mode row order.
                isResult = hostPlayer.ExtProp.hpGen[1] < other.hpGen[1];
                Value1.text = setLabelColor(isResult, string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), hostPlayer.ExtProp.hpGen[1].ToString()));

                Value.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), other.hpGen[1].ToString());
                break;
            case 11:
                isResult = hostPlayer.ExtProp.hpGen[0] < other.hpGen[0];
                Value1.text = setLabelColor(isResult, string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), hostPlayer.ExtProp.hpGen[0].ToString()));

                Value.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), other.hpGen[0].ToString());
                break;
            case 12:
                isResult = hostPlayer.ExtProp.strength < other.strength;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.strength.ToString());
                Value.text = other.strength.ToString();
                break;
            case 13:
                isResult = hostPlayer.ExtProp.agility < other.agility;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.agility.ToString());
                Value.text = other.agility.ToString();
                break;
            case 14:
                isResult = hostPlayer.ExtProp.intelligence < other.intelligence;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.intelligence.ToString());

                Value.text = other.intelligence.ToString();
                break;
            case 15:
                isResult = hostPlayer.ExtProp.belief < other.belief;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.belief.ToString());
                Value.text = other.belief.ToString();
                break;
            case 16:
                isResult = hostPlayer.ExtProp.constitution < other.constitution;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.constitution.ToString());
                Value.text = other.constitution.ToString();
                break;
            case 17:
                // The raw values are compared, and both sides are shown through
                // GetMasterOrResistString.
                isResult = hostPlayer.ExtProp.attack_master < other.attack_master;
                Value1.text = setLabelColor(isResult, UEGlobal.GetMasterOrResistString(hostPlayer.ExtProp.attack_master));

                Value.text = UEGlobal.GetMasterOrResistString(other.attack_master);
                break;
            case 18:
                isResult = hostPlayer.ExtProp.attack_resist < other.attack_resist;
                Value1.text = setLabelColor(isResult, UEGlobal.GetMasterOrResistString(hostPlayer.ExtProp.attack_resist));

                Value.text = UEGlobal.GetMasterOrResistString(other.attack_resist);
                break;
            case 19:
                isResult = hostPlayer.ExtProp.rout < other.rout;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.rout.ToString());
                Value.text = other.rout.ToString();
                break;
            case 20:
                isResult = hostPlayer.ExtProp.block < other.block;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.block.ToString());
                Value.text = other.block.ToString();
                break;
            case 21:
                isResult = hostPlayer.ExtProp.impale < other.impale;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.impale.ToString());
                Value.text = other.impale.ToString();
                break;
            case 22:
                isResult = hostPlayer.ExtProp.fortitude < other.fortitude;
                Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.fortitude.ToString());
                Value.text = other.fortitude.ToString();
                break;
        }
    }

    /// <summary>
    /// Wraps a value in NGUI colour markup: [ff0000] (red) when isWeak is true, [00ff00] (green)
    /// otherwise, with [-] closing the colour. For example, host strength 80 against 95 gives
    /// [ff0000]80[-]. Because the callers use a strict less-than, 95 against 95 is green.
    /// </summary>
    string setLabelColor(bool isWeak, string MyProp)
    {
        return isWeak ? "[ff0000]" + MyProp + "[-]" : "[00ff00]" + MyProp + "[-]";
    }

    #endregion

    #region 比较玩家攻防

    /// <summary>
    /// Compare-mode fill for the attack sub-grid: row i compares propDmg[i] for i from 0 to 4. If
    /// either label is missing, it returns before any tween or text is touched. The observed value
    /// goes into Value1 and the coloured host value into Value2.
    /// </summary>
    public void OnAttrAttackCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UEHostDef.HostProp other = UEObserveMan.Get().ExtProp;
        if (other == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value == null || Value1 == null)
            return;

        UEUITools.ResetTween(Value.gameObject, 3);
        UEUITools.ResetTween(Value1.gameObject, 3);
        UEUITools.PlayTween(Value, 3);
        UEUITools.PlayTween(Value1, 3);

        bool isResult = false;

        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    // For example, host propDmg[0] of 12 against 20 shows [ff0000]12[-] beside 20.
                    isResult = hostPlayer.ExtProp.propDmg[0] < other.propDmg[0];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDmg[0].ToString());

                    Value.text = other.propDmg[0].ToString();
                    break;
                case 1:
                    isResult = hostPlayer.ExtProp.propDmg[1] < other.propDmg[1];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDmg[1].ToString());

                    Value.text = other.propDmg[1].ToString();
                    break;
                case 2:
                    isResult = hostPlayer.ExtProp.propDmg[2] < other.propDmg[2];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDmg[2].ToString());

                    Value.text = other.propDmg[2].ToString();
                    break;
                case 3:
                    isResult = hostPlayer.ExtProp.propDmg[3] < other.propDmg[3];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDmg[3].ToString());

                    Value.text = other.propDmg[3].ToString();
                    break;
                case 4:
                    isResult = hostPlayer.ExtProp.propDmg[4] < other.propDmg[4];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDmg[4].ToString());

                    Value.text = other.propDmg[4].ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// Compare-mode fill for the defence sub-grid. It follows the attack version, using propDef[i]
    /// for rows 0 to 4.
    /// </summary>
    public void OnAttrDefenceCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UEHostDef.HostProp other = UEObserveMan.Get().ExtProp;
        if (other == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value == null || Value1 == null)
            return;

        UEUITools.ResetTween(Value.gameObject, 3);
        UEUITools.ResetTween(Value1.gameObject, 3);
        UEUITools.PlayTween(Value, 3);
        UEUITools.PlayTween(Value1, 3);

        bool isResult = false;

        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    isResult = hostPlayer.ExtProp.propDef[0] < other.propDef[0];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDef[0].ToString());

                    Value.text = other.propDef[0].ToString();
                    break;
                case 1:
                    isResult = hostPlayer.ExtProp.propDef[1] < other.propDef[1];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDef[1].ToString());

                    Value.text = other.propDef[1].ToString();
                    break;
                case 2:
                    isResult = hostPlayer.ExtProp.propDef[2] < other.propDef[2];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDef[2].ToString());

                    Value.text = other.propDef[2].ToString();
                    break;
                case 3:
                    isResult = hostPlayer.ExtProp.propDef[3] < other.propDef[3];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDef[3].ToString());
                    Value.text = other.propDef[3].ToString();
                    break;
                case 4:
                    isResult = hostPlayer.ExtProp.propDef[4] < other.propDef[4];
                    Value1.text = setLabelColor(isResult, hostPlayer.ExtProp.propDef[4].ToString());

                    Value.text = other.propDef[4].ToString();
                    break;
            }
        }
    }

    #endregion

    #region 比较玩家攻防百分比

    /// <summary>
    /// Compare-mode mastery fill. The colour comes from comparing the raw master[i] values of the
    /// two ExtProp objects. The host text comes from UEGlobal.GetHostMatsterStr(i), and the
    /// observed text from GetMasterOrResistString(other.master[i]).
    /// </summary>
    public void OnAttrAttackPerCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UEHostDef.HostProp other = UEObserveMan.Get().ExtProp;
        if (other == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value == null || Value1 == null)
            return;

        UEUITools.ResetTween(Value.gameObject, 3);
        UEUITools.ResetTween(Value1.gameObject, 3);
        UEUITools.PlayTween(Value, 3);
        UEUITools.PlayTween(Value1, 3);

        bool isResult = false;


        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    // For example, host master[0] of 10 against 12 marks the host text red; 12
                    // against 10 marks it green.
                    isResult = hostPlayer.ExtProp.master[0] < other.master[0];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostMatsterStr(0));

                    Value.text = UEGlobal.GetMasterOrResistString(other.master[0]);
                    break;
                case 1:
                    isResult = hostPlayer.ExtProp.master[1] < other.master[1];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostMatsterStr(1));

                    Value.text = UEGlobal.GetMasterOrResistString(other.master[1]);
                    break;
                case 2:
                    isResult = hostPlayer.ExtProp.master[2] < other.master[2];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostMatsterStr(2));

                    Value.text = UEGlobal.GetMasterOrResistString(other.master[2]);
                    break;
                case 3:
                    isResult = hostPlayer.ExtProp.master[3] < other.master[3];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostMatsterStr(3));

                    Value.text = UEGlobal.GetMasterOrResistString(other.master[3]);
                    break;
                case 4:
                    isResult = hostPlayer.ExtProp.master[4] < other.master[4];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostMatsterStr(4));

                    Value.text = UEGlobal.GetMasterOrResistString(other.master[4]);
                    break;
            }
        }
    }

    /// <summary>
    /// Compare-mode resistance fill. It mirrors the mastery version: the colour comes from
    /// resist[i], the host text from GetHostResistStr(i), and the observed text from
    /// GetMasterOrResistString(other.resist[i]).
    /// </summary>
    public void OnAttrDefencePerCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.ExtProp == null)
            return;

        UEHostDef.HostProp other = UEObserveMan.Get().ExtProp;
        if (other == null)
            return;

        UILabel Value = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel Value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (Value == null || Value1 == null)
            return;

        UEUITools.ResetTween(Value.gameObject, 3);
        UEUITools.ResetTween(Value1.gameObject, 3);
        UEUITools.PlayTween(Value, 3);
        UEUITools.PlayTween(Value1, 3);


        bool isResult = false;


        if (Value != null)
        {
            switch (index)
            {
                case 0:
                    // The comparison reads both ExtProp objects directly, even though the host's
                    // text comes from the UEGlobal helper.
                    isResult = hostPlayer.ExtProp.resist[0] < other.resist[0];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostResistStr(0));

                    Value.text = UEGlobal.GetMasterOrResistString(other.resist[0]);
                    break;
                case 1:
                    isResult = hostPlayer.ExtProp.resist[1] < other.resist[1];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostResistStr(1));

                    Value.text = UEGlobal.GetMasterOrResistString(other.resist[1]);
                    break;
                case 2:
                    isResult = hostPlayer.ExtProp.resist[2] < other.resist[2];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostResistStr(2));

                    Value.text = UEGlobal.GetMasterOrResistString(other.resist[2]);
                    break;
                case 3:
                    isResult = hostPlayer.ExtProp.resist[3] < other.resist[3];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostResistStr(3));

                    Value.text = UEGlobal.GetMasterOrResistString(other.resist[3]);
                    break;
                case 4:
                    isResult = hostPlayer.ExtProp.resist[4] < other.resist[4];
                    Value1.text = setLabelColor(isResult, UEGlobal.GetHostResistStr(4));

                    Value.text = UEGlobal.GetMasterOrResistString(other.resist[4]);
                    break;
            }
        }
    }

    #endregion

    #endregion
   
}
