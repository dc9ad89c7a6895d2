/*
 * Fills one row of a promotion member list from a SpreadMember: name, level, remaining promotion
 * time, online state, the level-gated item award, a row of per-VIP diamond and reputation awards,
 * and the friend or chat buttons. SetData does all the filling and also registers the button
 * callbacks, so the click handlers only run after mData has been set. Claimed VIP awards are
 * decoded from the member's award_status bit mask into OverVipList, which both the award slots and
 * the VipRoot list read. Several configs are fetched in turn, and a missing one ends SetData
 * early, leaving the later widgets as they were.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using BelraVex;
using UnityEngine;

public class DlgGeneralizeCell : DlgScrollCell {

    public UILabel PlayerNameLabel;               // 玩家名称
    public UILabel LeftTimeLabel;                 // 推广时常
    public UILabel LevelLabel;                    // 等级
    public UILabel FollowerNameLabel;             // 推广人

    public GameObject BeforeAwardRoot;            // 领取前道具
    public GameObject AfterAwardRoot;             // 领取后道具
    public UILabel StaticLabel;                   // 领取等级

    public UISprite[] VipIcon;                    // Vip图标
    public GameObject[] VipBeforeAwardRoot;       // Vip领取前
    public GameObject[] VipAfterAwardRoot;        // Vip领取后
    public UILabel[] VipDiamondValueLabel;        // Vip钻石
    public UILabel[] ReputationLabel;             // 声望
    public GameObject[] VipRoot;                  // 列表

    public DlgButton ObserveBtn; //观察
    public DlgButton ChatBtn; //聊天
    public DlgButton FriendBtn; //加好友
    public DlgButton TeamBtn; //队伍
    public DlgButton ItemBtn; //道具

    public GameObject OnlineRoot; //在线状态根节点

    /// <summary>
    /// Set by SetData and read by every click handler for the member's name and roleid.
    /// </summary>
    private SpreadMember mData = null;

    private List<int> OverVipList = new List<int>();

    public override void OnInit()
    {
        base.OnInit();
    }

    public void SetData(SpreadMember member, bool bOnline)
    {
        mData = member;

        OverVipList.Clear();
        // Rebuilt on each call: every mask entry whose bit is set in award_status adds its index
        // plus one, so mask entry k marks Vip_Data[k+1] as claimed. Example: only mask entry 0 set
        // gives {1}, and Vip_Data[1] shows as claimed. The list stays in ascending order.
        for (int i = 0; i < UESpreadDef.SPREAD_AWARD_MASK_ARRAY.Length; i++)
        {
            if (((uint)member.award_status & UESpreadDef.SPREAD_AWARD_MASK_ARRAY[i]) > 0)
                OverVipList.Add(i + 1);
        }

        if (null != ObserveBtn)
            ObserveBtn.SetOnClickCallback(ObserveOnClicked);
        if (null != ChatBtn)
            ChatBtn.SetOnClickCallback(ChatOnClicked);
        if (null != FriendBtn)
            FriendBtn.SetOnClickCallback(FriendOnClicked);
        if (null != TeamBtn)
            TeamBtn.SetOnClickCallback(TeamOnClicked);

        if (null != OnlineRoot) OnlineRoot.SetActive(bOnline);

        if (null != PlayerNameLabel)
            PlayerNameLabel.text = member.name.getString("UNICODE");
        if (LevelLabel != null)
            LevelLabel.text = String.Format("Lv.{0}", member.level);

        // Remaining time is the member's timeout minus the current server time, passed through
        // ClampFloor with 0 before formatting. Example: timeout 1000 at server time 1200 gives
        // -200 before the clamp.
        int TimeLength = member.timeout - (int)UEGlobal.GetGame().GetServGMTTime();
        UEMathUtil.ClampFloor(ref TimeLength, 0);
        if (null != LeftTimeLabel)
            LeftTimeLabel.text = String.Format(UEGlobal.GetString("GENERALIZE_EXPIRATION_DAY"), UIUtility.TimeLengthToString(TimeLength));

        var Config = UEDataUtil.GetSpecialIDConfig();
        // If either config is missing, nothing below runs: award roots, VIP slots, list roots,
        // friend buttons and gray state keep whatever they showed before.
        if (null == Config) return;

        var VipConfig = UEDataUtil.GetVipConfig();
        if (null == VipConfig) return;

        if (StaticLabel != null)
            StaticLabel.text = String.Format("Lv.{0}", Config.spread_award_level);

        // Reached level shows the after-award root. Example: spread_award_level 30 with member
        // level 35 takes this branch; level 20 takes the else branch.
        if (Config.spread_award_level <= member.level)
        {
            if (BeforeAwardRoot != null)
                BeforeAwardRoot.SetActive(false);
            if (AfterAwardRoot != null)
                AfterAwardRoot.SetActive(true);
        }
        else
        {
            if (BeforeAwardRoot != null)
                BeforeAwardRoot.SetActive(true);
            if (AfterAwardRoot != null)
                AfterAwardRoot.SetActive(false);

            // 道具
            var ItemInv = BeforeAwardRoot.GetComponentInChildren<DlgInventoryItem>();
            if (null != ItemInv)
            {
                ItemInv.SetItem((uint)Config.spread_award_tid);

                if (ItemInv._countLabel != null)
                    ItemInv._countLabel.text = Config.spread_award_count.ToString();
            }

            // The item tooltip callback is only registered while the award level is not yet
            // reached.
            if (ItemBtn != null)
                ItemBtn.SetOnClickCallback(OnClickItemBtn);
        }

        // 奖励

        var PromotionConfig = UEDataUtil.GetPromotionAwardConfig();
        if (null == PromotionConfig) return;

        // Index counts only Vip_Data entries with cash above zero, so the UI slot arrays are
        // filled densely. Example: cash [0,10,0,20] puts entry 1 in slot 0 and entry 3 in slot 1.
        // Every slot array needs at least as many elements as there are such entries.
        int Index = 0;
        for (int i = 0; i < PromotionConfig.Vip_Data.Length; i++)
        {
            if (PromotionConfig.Vip_Data[i].cash > 0)
            {
                // A claimed entry only swaps roots; the diamond and reputation texts are written
                // only for unclaimed entries.
                if (OverVipList.Contains(i))
                {
                    VipBeforeAwardRoot[Index].SetActive(false);
                    VipAfterAwardRoot[Index].SetActive(true);
                }
                else
                {
                    VipBeforeAwardRoot[Index].SetActive(true);
                    VipAfterAwardRoot[Index].SetActive(false);

                    VipDiamondValueLabel[Index].text = PromotionConfig.Vip_Data[i].cash.ToString();
                    ReputationLabel[Index].text = PromotionConfig.Vip_Data[i].reverence_num.ToString();
                }

                // VIP图标
                if (i == 0)
                {
                    // Vip_Data entry 0 gets no icon. Every other entry takes its sprite from
                    // VipConfig.level_conf at the same index.
                    if (VipIcon[Index] != null)
                        VipIcon[Index].gameObject.SetActive(false);
                }
                else
                {
                    if (VipIcon[Index] != null)
                        VipIcon[Index].gameObject.SetActive(true);

                    UEUITools.SetSpriteName(VipIcon[Index], UIUtility.GetIconName((uint)VipConfig.level_conf[i].portrait_path), UEUITools.SpriteSetType.None);
                }
                Index++;
            }
        }

        // 列表
        int Number = 0;
        // Number counts cash-bearing entries before the lowest claimed one, OverVipList[0].
        // Example: cash entries 1, 2 and 3 with OverVipList[0] = 2 give Number 1 and IsOver true.
        // If no cash entry matches, IsOver stays false.
        bool IsOver = false;
        if (OverVipList.Count > 0)
        {
            for (int i = 0; i < PromotionConfig.Vip_Data.Length; i++)
            {
                if (PromotionConfig.Vip_Data[i].cash > 0)
                {
                    if (OverVipList[0] == i)
                    {
                        IsOver = true;
                        break;
                    }
                    Number++;
                }
            }
        }

        // Always walks five VipRoot slots. When IsOver is set, the first Number slots are hidden
        // and the rest are shown; otherwise all five are shown.
        for (int i = 0; i < 5; i++)
        {
            if (IsOver)
            {
                if (i < Number)
                {
                    VipRoot[i].SetActive(false);
                }
                else
                {
                    VipRoot[i].SetActive(true);
                }
            }
            else
            {
                VipRoot[i].SetActive(true);
            }
        }

        var FriendMan = UEGlobal.GetFriendMan();
        // Without a friend manager, the friend buttons and the gray state are left unchanged.
        if (null == FriendMan) return;

        // 判断是否已经是朋友
        if (FriendMan.isFriend(member.roleid))
        {
            // Friends see the chat button; everyone else sees the add-friend button.
            if (ChatBtn != null)
                ChatBtn.gameObject.SetActive(true);
            if (FriendBtn != null)
                FriendBtn.gameObject.SetActive(false);
        }
        else
        {
            if (ChatBtn != null)
                ChatBtn.gameObject.SetActive(false);
            if (FriendBtn != null)
                FriendBtn.gameObject.SetActive(true);
        }

        // 判断是否在线

        if (bOnline)
        {
            // Offline members get their labels grayed; OnlineRoot was already toggled from the
            // same flag above.
            if (PlayerNameLabel != null)
                PlayerNameLabel.SetGray(false);
            if (LevelLabel != null)
                LevelLabel.SetGray(false);
            if (FollowerNameLabel != null)
                FollowerNameLabel.SetGray(false);
        }
        else
        {
            if (PlayerNameLabel != null)
                PlayerNameLabel.SetGray(true);
            if (LevelLabel != null)
                LevelLabel.SetGray(true);
            if (FollowerNameLabel != null)
                FollowerNameLabel.SetGray(true);
        }
    }


    public void ObserveOnClicked()
    {
        // The observed name and id are stored before the equipment-detail request for that role is
        // sent.
        UEObserveMan.Get().Name = mData.name.getString("UNICODE");
        UEObserveMan.Get().ObservePlayerId = mData.roleid;
        UEC2SCmd.CmdPlayerEquipDetail(mData.roleid);
    }

    public void ChatOnClicked()
    {
        // A roleid of zero or below does nothing. A known friend opens chat directly; otherwise a
        // friend request is sent and the role id is recorded as waiting for a private chat.
        if (mData.roleid > 0)
        {
            if (UEGlobal.GetFriendMan() != null && UEGlobal.GetFriendMan().GetFriendByID(mData.roleid) != null)
            {
                DlgChatMain.ChatWithFriend(mData.roleid);
            }
            else
            {
                UEC2SDlv.AddFriend(mData.roleid);
                if (UEGlobal.GetChatMan() != null)
                    UEGlobal.GetChatMan().WaitToPrivateChatRoleID = mData.roleid;
            }
        }
    }

    public void FriendOnClicked()
    {
        UEC2SDlv.AddFriend(mData.roleid);
    }

    public void TeamOnClicked()
    {
        // Team invites are refused with an error notice on the central server or inside the chaos
        // maze map.
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        UEC2SDlv.TeamInvite(mData.roleid);
    }

    public void OnClickItemBtn()
    {
        // The config is read again on click; if it is missing, no tooltip is shown.
        var Config = UEDataUtil.GetSpecialIDConfig();
        if (null == Config)
        {
            return;
        }
        // 道具Tips
        UIUtility.ShowIvtrItemHover((uint)(Config.spread_award_tid),
                                     DlgEquipHover.From.Other);
    }
}
