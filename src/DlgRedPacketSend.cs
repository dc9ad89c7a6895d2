/*
 * Lets the player choose a red packet type (world or league), a packet count and a total amount,
 * works out the cash cost with or without held substitute items, and sends the request. OnInit
 * loads the limits from the config, wires the tab, checkbox, stepper and send buttons, and starts
 * the background texture load. The callbacks only change private fields. Tick copies those fields
 * into the inputs and labels every frame and sets _CostCash, which _SendRedPacket later reads to
 * decide whether a confirmation box is needed. _CalCashCost and Tick apply the same
 * item-versus-cash rule.
 */
using System;
using UnityEngine;

internal class DlgRedPacketSend : DlgPanel
{
    // hud
    public UILabel CostLabel;
    public DlgSimpleTabView TabRedPacketType;
    public DlgButton SendButton;
    public DlgCheckBox CheckUseRedPacketSubstitution;
    public DlgButton AddCountBtn;
    public DlgButton ReduceCountBtn;
    public UIInput CountInput;
    public DlgButton AddAwardSumBtn;
    public DlgButton ReduceAwardSumBtn;
    public UIInput AwardSumInput;
    public UILabel SubstituteItemInfo;
    public UILabel UseSubstituteDesc;
    public UISprite SubPropSprite;
    public DlgButton SubPropButton;
    public UITexture Bg;

    // runtime
    private bool _UseSubstitution = false;
    /// <summary>
    /// Set by Tick from the substitution outcome; true makes _SendRedPacket ask for confirmation
    /// before sending. It only changes in frames where SubstituteItemInfo is present.
    /// </summary>
    private bool _CostCash = false;
    /// <summary>
    /// Count and total are the source of truth: Tick rewrites CountInput and AwardSumInput from
    /// them every frame, so only the stepper callbacks change them.
    /// </summary>
    private int _PacketCount = 0;
    private int _PacketAwardSum = 0;
    /// <summary>
    /// Default limits, replaced in OnInit when a red packet config is found; with these defaults
    /// the count runs 5 to 20 and the total 100 to 1000.
    /// </summary>
    private int CountMin = 5;
    private int CountMax = 20;	// 红包个数*
    private int AwardMin = 100;
    private int AwardMax = 1000;	// 红包总额*
    private RED_PACKET_CONFIG _RedPacketConfig = null;
    private RedPacketType _SelectedType = RedPacketType.World;
    /// <summary>
    /// The same path and callback are used to load Bg in OnInit and to release it in OnDestroy.
    /// </summary>
    public string BgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";

    public override void OnInit()
    {
        base.OnInit();
        _RedPacketConfig = UEDataUtil.GetRedPacketConfig();
        if (_RedPacketConfig != null)
        {
            CountMin = _RedPacketConfig.min_split_num;
            CountMax = _RedPacketConfig.max_split_num;
            AwardMin = _RedPacketConfig.min_total_amout;
            AwardMax = _RedPacketConfig.max_total_amout;
        }
        // Both values start at their minimum, so the first frame shows the smallest allowed
        // packet.
        _PacketCount = CountMin;
        _PacketAwardSum = AwardMin;

        if (TabRedPacketType != null)
        {
            TabRedPacketType.Init(this._RedPacketTypeSelect);
            // Cell 0 maps to the world type in _RedPacketTypeSelect.
            TabRedPacketType.SelectCell(0, true);
        }
        if (CheckUseRedPacketSubstitution != null)
        {
            CheckUseRedPacketSubstitution.SetOnClickCallback(_ToggleSubstitution);
        }
        if (AddCountBtn != null)
        {
            AddCountBtn.SetOnClickCallback(_AddCount);
            // Each stepper uses one method for both a click and the repeat while held, so holding
            // a button steps once per press tick.
            AddCountBtn.SetKeepPressTickCallback(_AddCount);
        }
        if (ReduceCountBtn != null)
        {
            ReduceCountBtn.SetOnClickCallback(_ReduceCount);
            ReduceCountBtn.SetKeepPressTickCallback(_ReduceCount);
        }
        if (AddAwardSumBtn != null)
        {
            AddAwardSumBtn.SetOnClickCallback(_AddAward);
            AddAwardSumBtn.SetKeepPressTickCallback(_AddAward);
        }
        if (ReduceAwardSumBtn != null)
        {
            ReduceAwardSumBtn.SetOnClickCallback(_ReduceAward);
            ReduceAwardSumBtn.SetKeepPressTickCallback(_ReduceAward);
        }
        if (SendButton != null)
        {
            SendButton.SetOnClickCallback(_SendRedPacket);
        }
        // The background is only requested when no texture is assigned yet; the result arrives in
        // MapTextureLoaded.
        if (null != Bg && null == Bg.mainTexture)
        {
            UEGlobal.GetUIAsset(BgPath, MapTextureLoaded);
        }
    }

    private void MapTextureLoaded(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        // A loaded object that is not a Texture becomes null through the as cast and clears the
        // texture.
        Bg.mainTexture = obj as Texture;
    }

    /// <summary>
    /// Each frame first shows the plain cash cost, then, when SubstituteItemInfo exists, recomputes
    /// the item counts and overwrites CostLabel with the outcome of the substitution rule.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        // 红包个数
        CountInput.value = _PacketCount.ToString();
        // 红包总额
        AwardSumInput.value = _PacketAwardSum.ToString();

        // 花费总额
        CostLabel.text = _CalCashCost().ToString();

        if (UseSubstituteDesc != null)
        {
            if (_SelectedType == RedPacketType.World)
            {
                UseSubstituteDesc.text = UEGlobal.GetString("REDPACKET_USE_WORLD_PROP");
            }
            else if (_SelectedType == RedPacketType.League)
            {
                UseSubstituteDesc.text = UEGlobal.GetString("REDPACKET_USE_LEAGUE_PROP");
            }
        }

        if (SubstituteItemInfo != null)
        {
            // sumItem is how many substitute items are held, neededItem how many would cover the
            // whole total, and balance what the held items are worth.
            int sumItem = 0;
            int neededItem = 0;
            int balance = 0;
            if (_SelectedType == RedPacketType.World)
            {
                if (UEGlobal.GetHostPackSet() == null || _RedPacketConfig == null)
                {
                    // Returning here ends the frame's update with CostLabel holding the -1 that
                    // _CalCashCost returns in the same case.
                    return;
                }
                sumItem = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.world_packet_config.prop_id, true);
                // Integer division: with prop_value 100 and a total of 550, neededItem is 5.
                neededItem = _PacketAwardSum / _RedPacketConfig.world_packet_config.prop_value;
                balance = sumItem * _RedPacketConfig.world_packet_config.prop_value;
                if (SubPropSprite != null && SubPropButton != null)
                {
					UEIvtrItem item = UEDataUtil.GetIvrtInfo((uint)_RedPacketConfig.world_packet_config.prop_id);
                    if (item != null)
                    {
                        UEUITools.SetSpriteName(SubPropSprite, item.GetIconName());
                    }
                    // The hover callback is set again every frame, so it always opens the item of
                    // the currently selected type.
                    SubPropButton.SetOnClickCallback(                     
						delegate()
                        {
                            UIUtility.ShowIvtrItemHover((uint)_RedPacketConfig.world_packet_config.prop_id, DlgEquipHover.From.Other);
                        }
                    );
                }
            }
            else if (_SelectedType == RedPacketType.League)
            {
                if (UEGlobal.GetHostPackSet() == null || _RedPacketConfig == null)
                {
                    return;
                }
                sumItem = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.league_packet_config.prop_id, true);
                neededItem = _PacketAwardSum / _RedPacketConfig.league_packet_config.prop_value;
                balance = sumItem * _RedPacketConfig.league_packet_config.prop_value;
                if (SubPropSprite != null && SubPropButton != null)
                {
					UEIvtrItem item = UEDataUtil.GetIvrtInfo((uint)_RedPacketConfig.league_packet_config.prop_id);
                    if (item != null)
                    {
                        UEUITools.SetSpriteName(SubPropSprite, item.GetIconName());
                    }
                    SubPropButton.SetOnClickCallback(                      
						delegate()
                        {
                            UIUtility.ShowIvtrItemHover((uint)_RedPacketConfig.league_packet_config.prop_id, DlgEquipHover.From.Other);
                        }
                    );
                }
            }

            // Example with prop_value 100, total 500 and 3 items held: neededItem 5 exceeds 3, so
            // all 3 count as used and cash due is 500 - 300 = 200; with 6 held the display is
            // (5/6) and the cost 0.
            if (_UseSubstitution)
            {
                if (neededItem <= sumItem)
                {// 道具
                    SubstituteItemInfo.text = "(" + neededItem.ToString() + "/" + sumItem.ToString() + ")";
                    CostLabel.text = "0";
                    _CostCash = false;
                }
                else
                {// 道具+金子
                    SubstituteItemInfo.text = "(" + sumItem.ToString() + "/" + sumItem.ToString() + ")";
                    CostLabel.text = (_PacketAwardSum - balance).ToString();
                    _CostCash = true;
                }

            }
            else if (!_UseSubstitution)
            {// 只有金子
                // Without substitution the whole total is paid in cash and no items count as used.
                CostLabel.text = _PacketAwardSum.ToString();
                SubstituteItemInfo.text = "(" + "0" + "/" + sumItem.ToString() + ")";
                _CostCash = true;
            }
        }

    }

    #region 回调

    private void _ToggleSubstitution()
    {
        this._UseSubstitution = !this._UseSubstitution;
    }

    private void _RedPacketTypeSelect(DlgGridCell cell, int index)
    {
        // Index 0 is world; every other index is league.
        if (index == 0)
        {
            _SelectedType = RedPacketType.World;
        }
        else
        {
            _SelectedType = RedPacketType.League;
        }
    }

    private void _AddCount()
    {
        // The bound is checked before the step, so starting in range the count can reach CountMax
        // but not pass it.
        if (_PacketCount < CountMax)
        {
            ++_PacketCount;
        }
    }

    private void _ReduceCount()
    {
        if (_PacketCount > CountMin)
        {
            --_PacketCount;
        }
    }

    private void _AddAward()
    {
        if (_PacketAwardSum < AwardMax)
        {
            // Steps by a fixed 100; with the default range 100 to 1000 the total reaches 1000
            // after nine presses.
            _PacketAwardSum += 100;
        }
    }

    private void _ReduceAward()
    {
        if (_PacketAwardSum > AwardMin)
        {
            _PacketAwardSum -= 100;
        }
    }

    private void _SendRedPacket()
    {
        // Without a config or host player the send is dropped with no message.
        if (_RedPacketConfig == null)
        {
            return;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return;
        }

        string hintString;
        if (_SelectedType == RedPacketType.World)
        {
            hintString = UEGlobal.GetString("REDPACKET_WORLD_PACKET_SEND_HINT");
        }
        else
        {
            hintString = UEGlobal.GetString("REDPACKET_LEAGUE_PACKET_SEND_HINT");
        }
        if (_CostCash)
        {
			// The format gets the cash cost as {0} and the type hint as {1}. The request is only
			// sent on OK, using the field values at that moment rather than when the box opened.
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, string.Format(UEGlobal.GetString("REDPACKET_SEND_HINT"), _CalCashCost(), hintString), String.Empty,
                delegate(DlgMsgBox.MB_BUTTON btn, object info1, object info2, object info3)
                {
                    if (btn == DlgMsgBox.MB_BUTTON.OK)
                    {
                        UEC2SCmd.SendRedPacket(_PacketCount, _PacketAwardSum, (byte)_SelectedType, _UseSubstitution);
                    }
                }
            );
        }
        else
        {
            // When no cash is due, the request goes out at once without confirmation.
            UEC2SCmd.SendRedPacket(_PacketCount, _PacketAwardSum, (byte)_SelectedType, _UseSubstitution);
        }
    }

    #endregion 回调

    // 获取花费的金币数
    private int _CalCashCost()
    {
        // Returns the cash due: 0 when held items cover the total, the remainder after their worth
        // otherwise, the whole total without substitution, and -1 when the pack set or config is
        // missing.
        int sumItem = 0;
        int balance = 0;
        int neededItem = 0;

        if (_SelectedType == RedPacketType.World)
        {
            if (UEGlobal.GetHostPackSet() == null || _RedPacketConfig == null)
            {
                return -1;
            }
            sumItem = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.world_packet_config.prop_id, true);
            neededItem = _PacketAwardSum / _RedPacketConfig.world_packet_config.prop_value;
            balance = sumItem * _RedPacketConfig.world_packet_config.prop_value;
        }
        else if (_SelectedType == RedPacketType.League)
        {
            if (UEGlobal.GetHostPackSet() == null || _RedPacketConfig == null)
            {
                return -1;
            }
            sumItem = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.league_packet_config.prop_id, true);
            neededItem = _PacketAwardSum / _RedPacketConfig.league_packet_config.prop_value;
            balance = sumItem * _RedPacketConfig.league_packet_config.prop_value;
        }
        if (_UseSubstitution)
        {
            if (neededItem <= sumItem)
            {
                return 0;
            }
            else
            {
                return _PacketAwardSum - balance;
            }
        }
        else if (!_UseSubstitution)
        {
            return _PacketAwardSum;
        }
        return -1;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Releases the background with the path and callback used to load it.
        UEUITools.ReleaseAsset(BgPath, MapTextureLoaded, true);
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // The argument must be a whole number, since int.Parse throws on anything else; the value
        // is used as the tab index (0 world, otherwise league).
        int cmd = int.Parse(str);
        this.TabRedPacketType.SelectCell(cmd, true);
    }
}
