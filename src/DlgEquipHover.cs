/*
 * Drives the equipment hover panel. Init checks where the item was opened from and stores that
 * origin and its slots. UpdateEquip then passes the item to each child dialog fetched with
 * GetDialog (message, compare, link, operation, suit, pack) and shows or hides each one according
 * to the stored origin. mFrom, mEquipmentSlot and mEquipPackSlot are shared state: Init writes
 * them and UpdateEquip and HandleShowFromOther read them, so Init must run before UpdateEquip is
 * called on its own. Tweens come from the visibility of the children: on first open from their
 * final state, and on later updates from how the compare and suit children changed.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipHover : DlgPanel
{
    // from 从何处打开
    // 0 人物界面
    // 1 背包界面
    // 2 装备分解界面
    // 3 自己的装备链接
    // 4 他人的装备链接
    public enum From
    {
        Equipment = 0, //装备栏
        EquipPack = 1,  //随身行囊
        DlgEquip = 2,   //装备分解界面
        OtherOwnEquip = 3,	// 自己的装备链接
        Other = 4,  //他人界面
    }
    
    /// <summary>
    /// Each value is cast to int in PlayTween and passed as the group id to UEUITools.PlayTween.
    /// PlayInitTween picks one of the four Init values, and UpdateEquip picks from the others only
    /// when isInit is false.
    /// </summary>
    public enum TweenGroupID
    {
        None = 0,
        InitAll = 1, //初始弹窗全打开
        InitAllWithoutSuit = 2,//初始弹窗打开背包，不带套装
        InitAllWithoutPack = 3,//初始弹窗打开套装，不带背包
        InitAllWithoutBoth = 4,//初始弹窗都不打开
        ShowSuitWithPack = 5,//带背包 打开套装
        ShowSuitWithoutPack=6,//不带背包 打开套装
        HideSuitWithPack = 7,//带背包 关闭套装
        HideSuitWithoutPack=8,//不带背包 关闭套装
        ShowCompare = 9, //打开对比界面
    }

    /// <summary>
    /// UpdateEquip sets CurEquip to the item being shown. DestEquip comes from
    /// UIUtility.GetDestEquip(CurEquip) and is handed to the compare dialog as the item to compare
    /// against.
    /// </summary>
    public UEIvtrEquip CurEquip;
    public UEIvtrEquip DestEquip;

    /// <summary>
    /// mEquipmentSlot stays INVALID unless Init is given a slot. It is passed as an int to the
    /// operation dialog and passed to the pack dialog's Init.
    /// </summary>
    private EQUIPMENT_SLOT mEquipmentSlot;
    From mFrom;
    private UIDataIvtrItem mItemData = null;
    // 装备在背包中的位置
    private int mEquipPackSlot;

    /// <summary>
    /// 位置数据修改
    /// </summary>
    /// <param name="curEquip"></param>
    /// <param name="from"></param>
    /// <param name="equipmentSlot"></param>
    /// <param name="equipPackSlot"></param>
    public void Init(UEIvtrEquip curEquip, From from, EQUIPMENT_SLOT equipmentSlot = EQUIPMENT_SLOT.INVALID, int equipPackSlot = -1)
    {
        //如果打开物品是随身行囊位置
        if (equipPackSlot >= 0 && from == From.DlgEquip)
        {
            // When opened from the decomposition dialog with a pack slot, the panel opens only if
            // the host's equip pack still holds this same object at that slot (checked with !=).
            // If the pack is null, the check is skipped.
            UEInventory equipPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
            //如果非同一件物品直接返回
            if (equipPack != null && equipPack.GetItem(equipPackSlot, false) != curEquip)
            {
                // Returning here leaves every field and child dialog as it was, so the panel keeps
                // showing what it showed before.
                return;
            }
        }

        // These fields are stored before UpdateEquip because UpdateEquip reads them to decide
        // which children and buttons to show.
        mEquipmentSlot = equipmentSlot;
        mEquipPackSlot = equipPackSlot;

        mFrom = from;

        List<UIDataIvtrItem> lstIvtrItems = UIDataUtil.GetLstIvtrItem();
        UIDataIvtrItem curItem = null;
        for (int i = 0; i < lstIvtrItems.Count; i++)
        {
            if (lstIvtrItems[i].tid == curEquip.Tid)
            {
                curItem = lstIvtrItems[i];
            }
        }
            
        // The suit child is hidden first so every open starts from a closed suit. UpdateEquip
        // shows it again only when the new item has a suit addon.
        DlgEquipHoverSuit dlgEquipHoverSuit = GetDialog<DlgEquipHoverSuit>();
        // 防止两次打开
        if (dlgEquipHoverSuit != null)
        {
            dlgEquipHoverSuit.Hide();
        }
        // updateFromEquipment is true only for the Equipment origin. isInit true stops the
        // transition tweens, because PlayInitTween plays the opening tween right after. The pack
        // slot passed here is -1 when the caller gave none.
        UpdateEquip(curEquip, mFrom == From.Equipment, true, mEquipPackSlot);

        PlayInitTween();
    }

    private void PlayInitTween()
    {
        // The tween is chosen from the final visibility after UpdateEquip; a missing dialog counts
        // as hidden. Example: pack shown and suit hidden gives InitAllWithoutSuit, and neither
        // shown gives InitAllWithoutBoth.
        bool isShowSuite = false;
        bool isShowPack = false;

        DlgEquipHoverPack dlgEquipHoverPack = GetDialog<DlgEquipHoverPack>();
        if (dlgEquipHoverPack != null)
        {
            isShowPack = dlgEquipHoverPack.IsShow();
        }

        DlgEquipHoverSuit dlgEquipHoverSuit = GetDialog<DlgEquipHoverSuit>();
        if (dlgEquipHoverSuit != null)
        {
            isShowSuite = dlgEquipHoverSuit.IsShow();
        }

        if (isShowSuite && isShowPack == true)
        {
            PlayTween(TweenGroupID.InitAll);
        }
        else if (isShowSuite == false && isShowPack == true)
        {
            PlayTween(TweenGroupID.InitAllWithoutSuit);
        }
        else if (isShowSuite == true && isShowPack == false)
        {
            PlayTween(TweenGroupID.InitAllWithoutPack);
        }
        else
        {
            PlayTween(TweenGroupID.InitAllWithoutBoth);
        }
    }

    /// <summary>
    /// 这里特殊判断
    /// </summary>
    private void HandleShowFromOther()
    {
        // Runs only for the Other origin, and only if the compare, operation and link children all
        // exist; otherwise nothing changes. It overrides the visibility UpdateEquip set just
        // before. With detail data ready, the link is hidden and compare plus operation (with its
        // switch) are shown. Without it, the link is shown and the other two are hidden.
        if (mFrom != From.Other)
        {
            return;
        }

        DlgEquipHoverCompare dlgEquipHoverCompare = GetDialog<DlgEquipHoverCompare>();
        if (dlgEquipHoverCompare == null)
        {
            return;
        }

        DlgEquipHoverOperation dlgEquipHoverOperation = GetDialog<DlgEquipHoverOperation>();
        if (dlgEquipHoverOperation == null)
        {
            return;
        }

        DlgItemHoverLink dlgItemHoverLink = GetDialog<DlgItemHoverLink>();
        if (dlgItemHoverLink == null)
        {
            return;
        }

        if (CurEquip.DetailDataReady)
        {
            dlgItemHoverLink.Show(false);
            dlgEquipHoverCompare.Show(true);
            dlgEquipHoverOperation.Show(true);
            dlgEquipHoverOperation.ShowSwitch();
        }
        else
        {
            dlgItemHoverLink.Show(true);
            dlgEquipHoverCompare.Show(false);
            dlgEquipHoverOperation.Hide();
        }
    }


    public void PlayTween(TweenGroupID groupId)
    {
        // Takes the whole panel GameObject and the group id. The two bool arguments are passed
        // through unchanged to UEUITools.PlayTween.
        UEUITools.PlayTween(gameObject, (int)groupId, true, false);

    }
    public void UpdateEquip(UEIvtrEquip curEquip,
        bool updateFromEquipment= false, bool isInit = false, int packSlot = 0) 
    {
        // Can be called again to switch the shown item without Init, in which case mFrom and
        // mEquipmentSlot keep their earlier values. packSlot defaults to 0, not -1.
        CurEquip = curEquip;
        DestEquip = UIUtility.GetDestEquip(CurEquip);
        mEquipPackSlot = packSlot;
        List<UIDataIvtrItem> lstIvtrItems = UIDataUtil.GetLstIvtrItem();
        UIDataIvtrItem curItem = null;
        // Takes the first UI data entry whose tid matches the equipment. curItem stays null if
        // none matches and is passed that way to the message and link dialogs.
        for(int i = 0;i< lstIvtrItems.Count;i++)
        {
            if (lstIvtrItems[i].tid == curEquip.Tid)
            {
                curItem = lstIvtrItems[i];
                break;
            }
        }

        DlgEquipHoverMsg dlgEquipHoverMsg = GetDialog<DlgEquipHoverMsg>();
        if (dlgEquipHoverMsg != null)
        {
            dlgEquipHoverMsg.Init(CurEquip, curItem);
        }

        bool isOldCompareShow = false;
        bool isNewCompareShow = false;
        DlgEquipHoverCompare dlgEquipHoverCompare = GetDialog<DlgEquipHoverCompare>();
        if (dlgEquipHoverCompare != null)
        {
            isOldCompareShow = dlgEquipHoverCompare.IsShow();
            // The compare child is updated only when the message child exists. With
            // updateFromEquipment it is hidden. Otherwise it is shown and filled against
            // DestEquip, which may be null; the compare dialog then treats the target's values as
            // zero.
            if (dlgEquipHoverMsg != null)
            {
                if (updateFromEquipment)
                {
                    dlgEquipHoverCompare.Hide();
                }
                else
                {
                    dlgEquipHoverCompare.Show();
                    dlgEquipHoverCompare.Init(CurEquip, DestEquip);
                }
            }
            // Visibility after the update. Only a hidden-to-shown change plays ShowCompare later;
            // hiding plays no tween.
            isNewCompareShow = dlgEquipHoverCompare.IsShow();
        }

        DlgItemHoverLink dlgItemHoverLink = GetDialog<DlgItemHoverLink>();
        if (dlgItemHoverLink != null)
        {
            dlgItemHoverLink.Init(curEquip, curItem);
            // The link is shown only when updateFromEquipment is set and the origin is Other or
            // Equipment. Init passes true only for Equipment, so a direct call is the only way
            // Other reaches the first branch.
            if (updateFromEquipment == true)
            {
                if (mFrom == From.Other || mFrom == From.Equipment)
                {
                    dlgItemHoverLink.Show(true);
                }
                else
                {
                    dlgItemHoverLink.Show(false);
                }
            }
            else
            {
                dlgItemHoverLink.Show(false);
            }
        }

        DlgEquipHoverOperation dlgEquipHoverOperation = GetDialog<DlgEquipHoverOperation>();
        if (dlgEquipHoverOperation != null)
        {
            // The slots are pushed before the button set is picked. mEquipmentSlot is INVALID cast
            // to int when Init received no equipment slot.
            dlgEquipHoverOperation.SetEquipPackSlot(mEquipPackSlot,(int) mEquipmentSlot);

            // No case here calls Show for OtherOwnEquip, so that origin keeps whatever visibility
            // the operation dialog already had.
            switch (mFrom)
            {
                case From.Equipment:
                    {
                        if (updateFromEquipment)
                        {
                            dlgEquipHoverOperation.Hide();
                        }
                        else 
                        {
                            dlgEquipHoverOperation.Show();
                            dlgEquipHoverOperation.ShowPutOn();
                        }
                        break;
                    }
                case From.EquipPack:
                case From.DlgEquip:
                    {
                        dlgEquipHoverOperation.Show();
                        //装备寄售功能只有大于等于30级可用
                        if (curEquip.CanBeAuctioned() && !UEGlobal.IsLimited(30))
                        {
                            dlgEquipHoverOperation.ShowAll();
                        }
                        else
                        {
                            dlgEquipHoverOperation.ShowAllButAuction();
                        }
                        break;
                    }
                case From.Other:
                    {
                        dlgEquipHoverOperation.Hide();
                        break;
                    }
                case From.OtherOwnEquip:
                    {
                        dlgEquipHoverOperation.ShowPutOnAndDecompse();
                        break;
                    }
            }

            // Refreshes the buttons after the button set for this origin has been chosen.
            dlgEquipHoverOperation.UpdateBtn();
        }

        // Called after the operation switch so that, for the Other origin, its result replaces the
        // Hide chosen above.
        HandleShowFromOther();

        bool isOldSuitShow = false;
        bool isNewSuitShow = false;
        bool needSuitCheck = false;
        bool hasSuitAddon = false;

        // hasSuitAddon is true when either the equipment's suite config id is above 0 or its
        // inlaid soul returns a non-empty suit list.
        if (CurEquip != null && CurEquip.SuiteConfID > 0) 
        {
            hasSuitAddon = true;
        }

        if (CurEquip != null)
        {
            UEIvtrEquipSoul soul = curEquip.GetInlayEquipSoul();
            if (soul != null)
            {
                List<SuiteInfo> suitList = soul.GetSuitProp();
                if (suitList != null && suitList.Count > 0)
                {
                    hasSuitAddon = true;
                }
            }
        }

        DlgEquipHoverSuit dlgEquipHoverSuit = GetDialog<DlgEquipHoverSuit>();
        if (dlgEquipHoverSuit != null)
        {
            isOldSuitShow = dlgEquipHoverSuit.IsShow();
            if (hasSuitAddon == true)
            {
                // A soul-only suit skips the suite name and descriptions and sets only the soul
                // suite info before showing.
                if (CurEquip.SuiteConfID > 0)
                {
                    string suiteName;
                    string[] descs;
                    string[] actives;
                    CurEquip.GetSuiteEquipDesc(out suiteName, out descs, out actives);
                    dlgEquipHoverSuit.SetAddonEquipDescs(suiteName, descs, actives);
                }

                dlgEquipHoverSuit.SetSoulSuiteInfo(CurEquip);
                dlgEquipHoverSuit.Show();
            }
            else
            {
                dlgEquipHoverSuit.Hide();
            }
            isNewSuitShow = dlgEquipHoverSuit.IsShow();
        }
            
        DlgEquipHoverPack dlgEquipHoverPack = GetDialog<DlgEquipHoverPack>();
        if (dlgEquipHoverPack != null)
        {
            // Equipment origin shows the pack for the equipment slot. Pack and decomposition
            // origins also select mEquipPackSlot. Every other origin hides the pack.
            if (mFrom == From.Equipment)
            {
                dlgEquipHoverPack.Show();
                dlgEquipHoverPack.Init(mEquipmentSlot);
            }
            else if (mFrom == From.EquipPack || mFrom == From.DlgEquip)
            {
                dlgEquipHoverPack.Show();
                dlgEquipHoverPack.Init(mEquipmentSlot);
                dlgEquipHoverPack.SelectEquip(mEquipPackSlot);
            }
            else
            {
                dlgEquipHoverPack.Hide();
            }
        }
        
        // Transition tweens run only on updates after the first open; the opening tween comes from
        // PlayInitTween instead.
        if (isInit == false)
        {
            if (isOldCompareShow == false && isNewCompareShow == true)
            {
                PlayTween(TweenGroupID.ShowCompare);
            }

            bool isPackShow = false;
            // The pack dialog is fetched again to read its visibility after the Show or Hide
            // above, which picks the With or Without pack variant. Example: pack visible and suit
            // changed from hidden to shown plays ShowSuitWithPack. An unchanged suit plays
            // nothing.
            dlgEquipHoverPack = GetDialog<DlgEquipHoverPack>();
            if (dlgEquipHoverPack != null)
            {
                isPackShow = dlgEquipHoverPack.IsShow();
            }

            if (isPackShow == true)
            {
                if (isOldSuitShow == false && isNewSuitShow == true)
                {
                    PlayTween(TweenGroupID.ShowSuitWithPack);
                }
                else if (isOldSuitShow == true && isNewSuitShow == false)
                {
                    PlayTween(TweenGroupID.HideSuitWithPack);
                }
            }
            else
            {
                if (isOldSuitShow == false && isNewSuitShow == true)
                {
                    PlayTween(TweenGroupID.ShowSuitWithoutPack);
                }
                else if (isOldSuitShow == true && isNewSuitShow == false)
                {
                    PlayTween(TweenGroupID.HideSuitWithoutPack);
                }
            }
        }
    }
}
