/*
 * Handles server-to-client inventory and equipment messages for the host player, and some messages
 * about other players. Each static handler casts the generic UEGSCmd to its concrete message type.
 * It then changes the shared host pack set or a single pack reached through UEGlobal, or the
 * UEObserveMan singleton, and refreshes whichever dialogs the UI manager returns. RegistGSCmdIvtr
 * binds every handler to its GSCMD_CODE on a UEGSCmdHandler, so messages reach these methods only
 * after that call. Most handlers return 0, including when their target is absent; the pickup,
 * obtain and inventory-data handlers instead return 1 or 2 when there is no pack to update.
 */
using UnityEngine;

public class UEGSCmdIvtr
{
    #region PlayerInventoryCommand 玩家背包消息处理

    // 玩家装备部位隐藏、显示变化
    public static int On_GSCmd_PLAYER_EQUIPMENT_HIDE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerEquipmentHide cmd = (UEGSS2CPlayerEquipmentHide)gsCmd;  

        return 0;
    }
    // 拾取或购买物品
    public static int On_GSCmd_PICKUP_ITEM( UEGSCmd gsCmd )
    {
        // The explicit cast throws InvalidCastException if the dispatcher passes a message of
        // another type, so the registered code and the message class must match.
        UEGSS2CPickupItem cmd = (UEGSS2CPickupItem)gsCmd;

        // With no host pack set the handler returns 2 at once, so neither pack nor dialogs are
        // touched.
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        if( null == packSet )
        {
            return 2;
        }
        // cmd.bind is passed as it is here, whereas the obtain handler below turns its numeric
        // bind field into a bool before the same call.
        packSet.OnMsgHstPickupItem( cmd.tid, cmd.expire_date, cmd.bind, cmd.amount, cmd.index, cmd.slot_amount,(IVTR_TYPE)cmd.where );

		UEIvtrItem temp = UEGlobal.GetPackItem((IVTR_TYPE)cmd.where,cmd.index);

		// The item counts are refreshed only when the dialog exists and is showing; the equip
		// dialog below is treated the same way.
		DlgInventory dlgInventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
		if(dlgInventory!=null && dlgInventory.IsShow())
			dlgInventory.RefreshItemNum();

		DlgEquip dlgequip = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
		if(dlgequip!=null && dlgequip.IsShow())
			dlgequip.UpdateShow();
        return 0;
    }

    // 获得自身装备数据
    public static int On_GSCmd_Self_Inventory_Data( UEGSCmd gsCmd )
    {
        UEGSS2CSelfInventoryData cmd = (UEGSS2CSelfInventoryData)gsCmd;

        IVTR_TYPE location = (IVTR_TYPE)cmd.location;
        // A missing pack for the given location makes this handler return 1, unlike the detail
        // handler, which returns 0 in the same case.
        UEInventory inventory = UEGlobal.GetHostPack( location );
        if( null == inventory )
        {
            return 1;
        }

        // For the equipment location the pack's items are not reset from this message; only the
        // host player's skins and effect levels are updated, and only when the host player exists.
        if (location == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            if (UEGlobal.GetHostPlayer()!=null)
            {
                BelraVex.UELogMan.LogMsg("Self Inventory Data!", BelraVex.LoggerFile.LF_DEFAULT);
                UEGlobal.GetHostPlayer().UpdateEquipSkins(cmd.effectLvl);
                UEGlobal.GetHostPlayer().SetMaxActiveEffectLv(cmd.max_active_effectLvl);
                UEGlobal.GetHostPlayer().SetMaxEffectLv(cmd.max_effectLvl);
            }
        }
        else
        {
            // Every other location has its contents rebuilt from inv_size and the content payload.
            inventory.ResetItems(cmd.inv_size, cmd.content);
        }

        return 0;
    }

    // 获得自身装备数据详情
    public static int On_GSCmd_Self_Inventory_Detail_Data( UEGSCmd gsCmd )
    {
        UEGSS2CSelfInventoryDetailData cmd = (UEGSS2CSelfInventoryDetailData)gsCmd;

        IVTR_TYPE location = (IVTR_TYPE)cmd.location;

        UEInventory inventory = UEGlobal.GetHostPack( location );
        if( null == inventory )
        {
            return 0;
        }
        // The detail payload is applied for every location, including equipment, and it runs
        // before the player sync below.
        inventory.ResetWithDetailData(cmd.inv_size, cmd.content);

        // 人物和装备数据的同步
        if( location == IVTR_TYPE.IVTR_EQUIPMENT )
        {
            if (UEGlobal.GetHostPlayer() != null)
            {
                BelraVex.UELogMan.LogMsg("Self Inventory Detail Data!", BelraVex.LoggerFile.LF_DEFAULT);
                UEGlobal.GetHostPlayer().UpdateEquipSkins(cmd.effectLvl);
				UEGlobal.GetHostPlayer().SetMaxActiveEffectLv(cmd.max_active_effectLvl);
				UEGlobal.GetHostPlayer().SetMaxEffectLv(cmd.max_effectLvl);

				//人物装备不足30级时，检测是否有更好的装备
				if( UEGlobal.GetHostPlayerLevel() < 30 )
				{
					// The better-equipment check runs only below level 30; for example, level 29
					// runs it and level 30 does not.
					UIUtility.CheckBetterEquip();
				}
            }
        }

        return 0;
    }
    

    // 交换物品
    public static int On_GSCmd_Swap_Item( UEGSCmd gsCmd )
    {
        UEGSS2CSwapItem cmd = (UEGSS2CSwapItem)gsCmd;

        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        // When there is no host pack set, the swap, the skin update and every dialog notice are
        // all skipped.
        if( null != packSet )
        {
            IVTR_TYPE location1 = (IVTR_TYPE)cmd.location1;
            IVTR_TYPE location2 = (IVTR_TYPE)cmd.location2;
            // A swap inside one pack goes through that pack's SwapItem; a swap between two packs
            // goes through the pack set, which is given both locations and both indices.
            if( location1==location2 )
            {
                UEInventory inventory = packSet.GetPack( location1 );
                inventory.SwapItem( cmd.index1, cmd.index2, true );
            }
            else
            {
                packSet.SwapItemBetweenPack( location1, location2, cmd.index1, cmd.index2 );
            }
			// When either side is the equipment pack, the worn look changes. The skin and equip
			// dialogs are refreshed whenever they exist, without checking whether they are shown.
			if( location1 == IVTR_TYPE.IVTR_EQUIPMENT || location2 == IVTR_TYPE.IVTR_EQUIPMENT )
			{
				//服装换装
				if(UEGlobal.GetHostPlayer()!=null)
				{
					UEGlobal.GetHostPlayer().UpdateEquipSkins(cmd.effectLvl);
				}
				
				DlgSkin dlgSkin = UEGlobal.GetUIMan().GetDialog<DlgSkin>();
            	if(dlgSkin!=null)
				{
					dlgSkin.Refresh();
				}

				DlgEquip dlgequip = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
				if(dlgequip!=null)
				{
					dlgequip.UpdateShow(true);
				}

				// 穿上已强化的装备时提示
				UEIvtrEquip wornEquip = null;
				// These lookups run after the swap, so the equipment slot already holds the newly
				// worn item. For example, if location1 is equipment slot 3 and location2 is pack
				// index 7, slot 3 now holds the former pack item and pack index 7 holds what was
				// worn before.
				UEIvtrEquip otherEquip = null;
				if( location1 == IVTR_TYPE.IVTR_EQUIPMENT )
				{
					wornEquip = packSet.GetItem(location1, (int)cmd.index1) as UEIvtrEquip;
					otherEquip = packSet.GetItem(location2, (int)cmd.index2) as UEIvtrEquip;
				}
				else if( location2 == IVTR_TYPE.IVTR_EQUIPMENT )
				{
					wornEquip = packSet.GetItem(location2, (int)cmd.index2) as UEIvtrEquip;
					otherEquip = packSet.GetItem(location1, (int)cmd.index1) as UEIvtrEquip;
				}
				// The notice needs equipment on both sides and a reinforce level above 0 on the
				// item now worn; putting on gear into an empty slot, or wearing an item at level
				// 0, shows nothing.
				if( otherEquip != null && wornEquip != null && wornEquip.EquipProp.reinforceLv > 0 )
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_WEAR_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
				}
			}

			// The upgrade, recast and inherit dialogs are given both positions for every swap,
			// whether or not equipment was involved, whenever they exist.
			DlgEquipUpgrade dlgUpgrade = UEGlobal.GetUIMan().GetDialog<DlgEquipUpgrade>();
			if(dlgUpgrade!=null)
			{
				dlgUpgrade.PackItemSwap(location1, cmd.index1, location2, cmd.index2);
			}

			DlgEquipRecast dlgRecast = UEGlobal.GetUIMan().GetDialog<DlgEquipRecast>();
			if(dlgRecast!=null)
			{
				dlgRecast.PackItemSwap(location1, cmd.index1, location2, cmd.index2);
			}

			DlgEquipInherit dlgInherit = UEGlobal.GetUIMan().GetDialog<DlgEquipInherit>();
			if(dlgInherit!=null)
			{
				dlgInherit.PackItemSwap(location1, cmd.index1, location2, cmd.index2);
			}
        }

        return 0;
    }

    // 移动物品:方法和交换物品一样
    public static int On_GSCmd_Move_Item( UEGSCmd gsCmd )
    {
        UEGSS2CMoveItem cmd = (UEGSS2CMoveItem)gsCmd;

        // The move always targets the host equip pack from GetHostEquipPack, moving count units
        // from src to dest; the message carries no location of its own.
        UEInventory inventory = UEGlobal.GetHostEquipPack();
        if( null != inventory )
        {
            inventory.MoveItem( cmd.src, cmd.dest, cmd.count );
        }

		// The inventory dialog is refreshed even when there was no pack to move in.
		DlgInventory dlgInventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
		if(dlgInventory!=null && dlgInventory.IsShow())
			dlgInventory.RefreshItemNum();

        return 0;
    }

    // 解锁格子
    public static int On_GSCmd_Unlock_Inventory_Slot( UEGSCmd gsCmd )
    {
        UEGSS2CUnlockInventorySlot cmd = (UEGSS2CUnlockInventorySlot)gsCmd;

        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        if( null != packSet )
        {
            // Passing false to FreezeItem clears the frozen state of the single slot at cmd.index
            // in pack cmd.where.
            packSet.FreezeItem((IVTR_TYPE)cmd.where, cmd.index, false);
        }

        return 0;
    }

    // 一次移动多个物品
    public static int On_GSCmd_Move_Multi_Item(UEGSCmd gsCmd)
    {
        UEGSS2CMoveMultiItem cmd = (UEGSS2CMoveMultiItem)gsCmd;

        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        // The pack is looked up only when the pack set exists; a missing set or a missing pack
        // ends the handler with 0.
        UEInventory packet = (null == packSet ? null : packSet.GetPack((IVTR_TYPE)cmd.where));
        if (null == packet)
        {
            return 0;
        }

        // A count of zero or less shows the server error notice, but the handler still goes on to
        // unfreeze and sort the pack; the loop below then runs no times.
        if (cmd.req_ok_count <= 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARRANGE_PACK_SERVER_ERROR"), DlgTipMan.MessageType.ERROR, false);
        }

        // Only the first req_ok_count entries are applied, in order; for example, with three
        // entries and req_ok_count 2, entries 0 and 1 are moved and entry 2 is not. Order matters
        // because a later move may read a slot that an earlier one has just filled.
        for (int i = 0; i < cmd.req_ok_count; i++)
        {
            packet.MoveItem(cmd.req[i].src_index, cmd.req[i].dst_index, cmd.req[i].amount);
        }

        // 解锁格子
        packet.UnfreezeAllItems();

		DlgInventory dlgInventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
		if(dlgInventory!=null && dlgInventory.IsShow())
			dlgInventory.RefreshItemNum();

        if(UEGlobal.GetHostPackSet()!=null)
        {        	
            // The pack set re-sorts the same pack after the moves and the dialog refresh.
            UEGlobal.GetHostPackSet().SortInventory((IVTR_TYPE)cmd.where);
        }

        return 0;
    }

    // 整理格子
    public static int On_GSCmd_Sort_Inventory(UEGSCmd gsCmd)
    {
        UEGSS2CSortInventory cmd = (UEGSS2CSortInventory)gsCmd;

        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        UEInventory packet = (null == packSet ? null : packSet.GetPack((IVTR_TYPE)cmd.where));

        if (null == packet)
        {
            return 0;
        }

        // Each request becomes a source and destination pair, with both indices cast to int. The
        // whole list is handed to SortItem in one call, so the pack sees every pair together
        // rather than one move at a time.
        System.Collections.Generic.List<SortIvtrItem> list = new System.Collections.Generic.List<SortIvtrItem>();

        for (int i = 0; i < cmd.req.Length; i++)
        {
            SortIvtrItem ivtrItem = new SortIvtrItem((int)cmd.req[i].srcIndex, (int)cmd.req[i].dstIndex);
            list.Add(ivtrItem);
        }

        packet.SortItem(list);

        return 0;
    }

    // 获得自身背包物品信息
    public static int On_GSCmd_Self_Item_Info(UEGSCmd gsCmd)
    {
        UEGSS2CSelfItemInfo cmd = gsCmd as UEGSS2CSelfItemInfo;

        // 更新物品效果等级
        if(UEGlobal.GetHostPlayer()!=null)
        {
            // The maximum effect level is set before the pack lookup, so it still applies when the
            // pack is missing.
            UEGlobal.GetHostPlayer().SetMaxEffectLv(cmd.effectLvl);
        }        

        UEHostPackSet packSet = UEGlobal.GetHostPackSet();

        IVTR_TYPE location = (IVTR_TYPE)cmd.where;

        UEInventory packet = (null == packSet ? null : packSet.GetPack(location));
        if (null == packet)
        {
            return 0;
        }

        // A tid of -1 means the slot is now empty, so the item is removed and nothing else is
        // updated.
        if (cmd.tid == -1)
        {
            packet.RemoveItem((int)cmd.index);
            return 0;
        }


        // This cast to uint is reached only once -1 has been ruled out above.
        uint tid = (uint)cmd.tid;

        UEIvtrItem tItem = packet.GetItem(cmd.index, false);
        bool bNeedCheckBindState = false;
        // An empty slot, or a slot holding a different template id, gets a freshly created item
        // with this message's expiry and count. A slot that holds the same id keeps its object:
        // only its count changes, and a change in bind state is noted.
        if (null == tItem || tItem.Tid != tid)
        {
            uint expireDate = (uint)cmd.expire_date;
            int number = (int)cmd.count;
            tItem = UEIvtrItem.CreateItem(tid, expireDate, number, null);
            packet.PutItem(cmd.index, tItem);
        }
        else
        {
            bNeedCheckBindState = (tItem.BindState != cmd.state);
            tItem.Count = (int)cmd.count;
        }
        
        // 没有获取详细数据时新获得的装备需要显示New标志
        bool bNewEquip = (!tItem.DetailDataReady && tItem.IsEquipment());

        // 没有获取详细数据时新获得的装备魂晶需要显示New标志
        bool bNewEquipSoul = (!tItem.DetailDataReady && tItem.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL);

        // The two new-item flags above were taken from DetailDataReady before this content is
        // applied, so they describe the item as it was before this message.
        tItem.SetItemInfo(cmd.content);
        
        tItem.BindState = (uint)cmd.state;
        packet.UpdateNotify();
        packet.InventoryItemChange();
        
        // The bind notice fires only for an existing non-equipment item whose bind state differed
        // from the message. Newly created items never trigger it, because the flag stays false for
        // them.
        if (bNeedCheckBindState && (!tItem.IsEquipment()))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BIND_SUCCEED"), DlgTipMan.MessageType.ERROR, false);            
            UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
			
			DlgInventory x = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
			if(x!=null && x.IsShow())
				x.UpdateShow();
        }
        // An equip soul without detail data gets the New tag in any pack, while equipment gets it
        // only in IVTR_EQUIP_PACK.
        if (bNewEquipSoul == true)
        {
            tItem.ShowNewTag = true;
            DlgInventory x = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (x != null && x.IsShow()) x.UpdateShow();
        }
        if (bNewEquip && location == IVTR_TYPE.IVTR_EQUIP_PACK)
        {
            tItem.ShowNewTag = bNewEquip;
            DlgInventory x = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (x != null && x.IsShow()) x.UpdateShow();
            
            DlgEquip dlgequip = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
            if(dlgequip != null)
            	dlgequip.UpdateShow();

            if(UEGlobal.GetQuickActionMan()!=null)
            {
                // The quick-action entry records the slot index, so it points at where the new
                // equipment now sits.
                UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.NEW_EQUIP, (int)cmd.index);
            }            
            //通知客户端已经拾取装备
            UEGlobal.NotifyGetItem(tItem, (int)cmd.count);
        }
        // The item may be what a skin needs to be unlocked.
        if (UEGlobal.GetUserSkin() != null)
        {
            // The skin unlock check runs for every item update that is not a removal.
            UEGlobal.GetUserSkin().CheckUnlockSkin();
        }

        return 0;
    }

    // 拾取物品
    public static int On_GSCmd_Obtain_Item( UEGSCmd gsCmd )
    {
        UEGSS2CObtainItem cmd = (UEGSS2CObtainItem)gsCmd;

        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        if( null == packSet )
        {
            return 2;
        }

        // This message carries bind as a number, and any nonzero value is treated as bound.
        packSet.OnMsgHstPickupItem(cmd.tid, cmd.expire_date, cmd.bind == 0 ? false : true, cmd.amount, cmd.index, cmd.slot_amount, (IVTR_TYPE)cmd.where);

        DlgInventory dlgInventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
        if(dlgInventory!=null && dlgInventory.IsShow())
            dlgInventory.UpdateShow();

        // 强化后更新强化物品数量
        DlgEquipReinforce dlgEquipReinforce = UEGlobal.GetUIMan().GetDialog<DlgEquipReinforce>();
        if( null != dlgEquipReinforce)
        {
            // The reinforce dialog's cost count is refreshed whenever the dialog exists, whether
            // or not it is shown.
            dlgEquipReinforce.RefreshCostNum();
        }
        return 0;
    }

    // 获得玩家详细信息
    public static int On_GSCmd_Player_Equip_Detail( UEGSCmd gsCmd )
    {
        UEGSS2CPlayerEquipDetail cmd = (UEGSS2CPlayerEquipDetail)gsCmd;

        // The observed player's equipment fills UEObserveMan._ivtrItems by position. A null result
        // from CreateItem is stored as well, so that slot is cleared rather than left as it was.
        for (int i = 0; i < cmd.equip_length; i++)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem(cmd.equipIteams[i].tid, (uint)cmd.equipIteams[i].expire_date, 1, null);
            if (item != null)
            {
                item.SetItemInfo(cmd.equipIteams[i].content);
                item.BindState = (uint)cmd.equipIteams[i].ProctypeState;
        	    // The MD5 is updated after both the content and the bind state are set, so it
        	    // covers both.
        	    item.UpdateInfoMD5();
            }
            UEObserveMan.Get()._ivtrItems[i] = item;

			// Slot 0 supplies the weapon id for Demoinfo. This check and the received flag run on
			// every pass of the loop, so with equip_length 0 neither is set.
			if(UEObserveMan.Get()._ivtrItems[0] != null)
			{
			    UEObserveMan.Get().Demoinfo.weaponId = UEObserveMan.Get()._ivtrItems[0].Tid;
			}
			
			// 设置接收标记
			UEObserveMan.Get().isGetIvtr = true;
        }
		
		// The observe dialog opens only when is_getAllInfo reports true, so this message alone may
		// not open it.
		if(UEObserveMan.Get().is_getAllInfo())
		{
			DlgObserveMain dialog = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);	
		}
	

        return 0;
    }

    // 获得其他玩家装备数据
    public static int On_GSCmd_Equip_Data( UEGSCmd gsCmd )
    {
        UEGSS2CEquipData cmd = (UEGSS2CEquipData)gsCmd;

        // The message is ignored when the player is not found locally.
        UEElsePlayer player = UEGlobal.SeekOutElsePlayer( cmd.idPlayer );
        if( null != player )
        {
            uint num = 0;
            uint veil = 0;
            // The cast to int means a weaponID above int.MaxValue counts as no weapon. A positive
            // id gives veil 1 and a one-element sequence; 0 leaves veil 0 and the sequence null.
            // num stays 0 either way.
            int weaponNum = (int)cmd.weaponID;
            uint[] weaponIdSeq = null;
			
			if (weaponNum > 0)
			{
				veil = 1;
				weaponIdSeq = new uint[1] { cmd.weaponID };
			}
				
            player.ChangeEquipments(true, cmd.effectLvl, cmd.crc, veil, num, weaponIdSeq);
        }

        return 0;
    }

    // 其他玩家装备信息变化
    public static int On_GSCmd_Equip_Info_Changed( UEGSCmd gsCmd )
    {
        UEGSS2CEquipInfoChanged cmd = (UEGSS2CEquipInfoChanged)gsCmd;

        // The player lookup and the weapon-to-veil mapping here match the equip-data handler
        // above.
        UEElsePlayer player = UEGlobal.SeekOutElsePlayer( cmd.idPlayer );
        if( null != player )
        {
            uint num = 0;
            uint veil = 0;
            int weaponNum = (int)cmd.weaponID;
            uint[] weaponIdSeq = null;
			
			if (weaponNum > 0)
			{
				veil = 1;
				weaponIdSeq = new uint[1] { cmd.weaponID };
			}
			
			player.ChangeEquipments(true, cmd.effectLvl, cmd.crc, veil, num, weaponIdSeq);
        }

        return 0;
    }
    #endregion //PlayerInventoryCommand

    
    // 玩家物品清单尺寸改变
    public static int On_GSCmd_Player_Change_Inventory_Size( UEGSCmd gsCmd )
    {
        UEGSS2CPlayerChangeInventorySize cmd = (UEGSS2CPlayerChangeInventorySize)gsCmd;

        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        UEInventory packet = (null == packSet ? null : packSet.GetPack((IVTR_TYPE)cmd.location));
        if (null != packet)
        {
            // The pack is resized before the size is read below, so GetSize returns the new size.
            packet.Resize(cmd.new_size);
        }

		
		DlgInventory dlgInventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
		if(dlgInventory!=null && dlgInventory.IsShow())
			dlgInventory.RefreshItemNum();
		
		DlgInventoryUnlock  dlgUnlock = UEGlobal.GetUIMan().GetDialog<DlgInventoryUnlock>();
		
		if(null != dlgUnlock)
		{
			// iOrgSize holds the size after the resize, or 0 when there is no pack. For example, a
			// max_pack_size of 100 and a new size of 80 leave 20 slots to offer; a size of 100
			// shows the maximum notice and closes the dialog.
			int iOrgSize = (null==packet)?0:packet.GetSize();
			
			SPECIAL_ID_CONFIG Config = UEDataUtil.GetSpecialIDConfig();
			
			if( Config.max_pack_size - iOrgSize > 0)
			{				
				UEGlobal.ShowNotify(UEGlobal.GetString("PACK_EXTEND_BUY_SUCCES"), DlgTipMan.MessageType.ERROR, false);				
				dlgUnlock.InitData(Config.max_pack_size - iOrgSize);
			}
			else
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("PACK_EXTEND_BUY_SUCCES_MAX"), DlgTipMan.MessageType.ERROR, false);				
				dlgUnlock.Close();
			}
		}
		
        return 0;
    }

    // 玩家丢弃物品
    public static int On_GSCmd_Player_Drop_Item( UEGSCmd gsCmd )
    {
        UEGSS2CPlayerDropItem cmd = (UEGSS2CPlayerDropItem)gsCmd;

        UEInventory inv = UEGlobal.GetHostPack((IVTR_TYPE)cmd.where);
        if (null != inv)
        {
            // count units are removed from the slot at index before any chat message is built.
            inv.RemoveItem((int)cmd.index, (int)cmd.count);
			
			string name;
			// chase bounty
			if(cmd.drop_type == 4)			
			{
				// Drop type 4 is the only case that builds a chat message; drop_param is looked up
				// as a player name, and an empty or null name skips the message.
				name = UEGlobal.GetPlayerName(cmd.drop_param, true);
				
				if(!string.IsNullOrEmpty(name))
				{
					inv.ShowRemoveItemChatMesseage(name, cmd.index, cmd.count);
				}
			}
        }

		
		DlgInventory dlgInventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
		if(dlgInventory!=null && dlgInventory.IsShow())
			dlgInventory.RefreshItemNum();

		
		DlgEquip dlgequip = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
		if(dlgequip!=null && dlgequip.IsShow())
			dlgequip.UpdateShow();
		
		// The servant dialogs are updated whenever they exist, without a shown check.
		DlgServantInfo dlgequipServant = UEGlobal.GetUIMan().GetDialog<DlgServantInfo>();
		if(dlgequipServant!=null)
			dlgequipServant.UpdateView(false);
		
		DlgServantExpStone dlgEquipSrvExpStone = UEGlobal.GetUIMan().GetDialog<DlgServantExpStone>();
		if(dlgEquipSrvExpStone!=null)
			dlgEquipSrvExpStone.UpdateView();
        return 0;
    }

    #region 装备合成

    public static int On_GsCmd_Compose_Equip_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipCompose cmd = (UEGSS2CEquipCompose)gsCmd;
        // A result of 0 passes the new equipment's tid to the compose dialog, but only while it is
        // shown. Any other result is turned into a server error message, which is shown only if it
        // is not empty.
        if (cmd.result == 0)
        {
            DlgEquipCompose dlgcompose = UEGlobal.GetUIMan().GetDialog<DlgEquipCompose>();
            if (dlgcompose != null && dlgcompose.IsShow())
            {
                dlgcompose.ComposeResult(cmd.equip_tid);
            }
        }
        else
        {
            string msg = UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.result);
            if (msg != null && msg != string.Empty)
            {
                UEGlobal.ShowNotify(msg, DlgTipMan.MessageType.ERROR, false);
            }
        }
        return 0;
    }

    #endregion

    #region……装备分解

    public static int On_GSCmd_Decompose_Equip_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipDecompose cmd = (UEGSS2CEquipDecompose)gsCmd;
        // A result of 0 passes the products to the decompose dialog while it is shown; the error
        // path works as in the compose handler.
        if (cmd.result == 0)
        {
            DlgEquipDecompose dlgdecompose = UEGlobal.GetUIMan().GetDialog<DlgEquipDecompose>();
            if ((null != dlgdecompose) && dlgdecompose.IsShow())
            {
                dlgdecompose.DeComposeResult(cmd.products);
            }
        }
        else
        {
            string msg = UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.result);
            if (msg != null && msg != string.Empty)
            {
                UEGlobal.ShowNotify(msg, DlgTipMan.MessageType.ERROR, false);
            }
        }
        return 0;
    }

    #endregion    


    //装备魂晶镶嵌
    public static int On_GSCmd_EquipSoul_Inaly_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulInlay_Re cmd = (UEGSS2CEquipSoulInlay_Re)gsCmd;
        if (cmd.retcode != 0)
        {
            UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.retcode);
            return 0;
        }
        // On success the inlay dialog, if it exists, is given the slot index.
        DlgEquipSoulInlay dlg = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulInlay>();
        if (dlg != null)
        {
            dlg.InlayRe(cmd.index);
        }
        return 0;
    }
    //装备魂晶取下
    public static int On_GSCmd_EquipSoul_Remove_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulRemove_Re cmd = (UEGSS2CEquipSoulRemove_Re)gsCmd;
        if (cmd.retcode != 0)
        {
            UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.retcode);
            return 0;
        }
        // On success the inlay dialog, if it exists, is given the index for the removal.
        DlgEquipSoulInlay dlg = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulInlay>();
        if (dlg != null)
        {
            dlg.RemoveRe(cmd.index);
        }
        return 0;
    }
    //装备魂晶强化
    public static int On_GSCmd_EquipSoul_Reinforce_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulReinforce_Re cmd = (UEGSS2CEquipSoulReinforce_Re)gsCmd;
        if (cmd.retcode != 0)
        {
            UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.retcode);
            return 0;
        }
        DlgEquipSoulReinforce dlg = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulReinforce>();
        if (dlg != null)
        {
            // The dialog is given the pack type and the index. The success notice is shown even
            // when the dialog does not exist.
            dlg.ReinforceRe(cmd.packType, cmd.index);
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_REINFORCE_OK"), DlgTipMan.MessageType.ERROR, false);
        return 0;
    }
    //装备魂晶分解
    public static int On_GSCmd_EquipSoul_Decompose_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulDecompose_Re cmd = (UEGSS2CEquipSoulDecompose_Re)gsCmd;
        if (cmd.retcode != 0)
        {
            UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.retcode);
            return 0;
        }
        // The success notice comes before the dialog's DecomposeRe call.
        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_DECOMPOSE_OK"), DlgTipMan.MessageType.ERROR, false);
        DlgEquipSoulDecompose dlg = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulDecompose>();
        if (dlg != null)
        {
            dlg.DecomposeRe();
        }
        return 0;
    }

    #region 使用物品返回

    //玩家使用物品返回
    public static int On_GSCmd_Use_Item_Re(UEGSCmd gsCmd)
    {
        UEGSS2CUseItemRe cmd = (UEGSS2CUseItemRe)gsCmd;
        // A nonzero result is shown as its mapped server error; 0 shows the success string.
        if (cmd.result != 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.result), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
        }
        return 0;
    }

    #endregion

    // 注册背包消息回调函数
    public static void RegistGSCmdIvtr( UEGSCmdHandler handler )
    {
        // A null handler leaves every code unregistered.
        if( null == handler )
        {
            return;
        }

        // Each GSCMD_CODE is bound to exactly one handler in this method, and every handler takes
        // the shared UEGSCmd parameter and casts it itself.
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_player_equipment_hide, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_PLAYER_EQUIPMENT_HIDE) );
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_PickupItem, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_PICKUP_ITEM) );
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_get_inv_data, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Self_Inventory_Data) );
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_get_inv_detail_data, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Self_Inventory_Detail_Data));
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_swap_item, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Swap_Item) );
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_move_item, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Move_Item) );
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_unlock_inventory_slot, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Unlock_Inventory_Slot) );
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_multi_req_move_item, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Move_Multi_Item) );
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_sort_player_inv, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Sort_Inventory));
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_self_item_info, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Self_Item_Info));
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_ObtainItem, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Obtain_Item) );
		handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_obtain_equip_detail, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Player_Equip_Detail) );
		handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_obtain_equip_crc, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Equip_Data) );		
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_equip_info_changed, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Equip_Info_Changed) );
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_player_change_inv_size, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Player_Change_Inventory_Size) );
        handler.RegisterCmdHandler( (int)GSCMD_CODE.gs2c_player_drop_item, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Player_Drop_Item));
        //======================装备============
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_equip_compose_re, new UEGSCmdHandler.GSCmdHandler(On_GsCmd_Compose_Equip_result));
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_equip_decompose_re, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Decompose_Equip_result));

        //装备魂晶镶嵌取下强化
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_equipsoul_inlay_re, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_EquipSoul_Inaly_result));
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_equipsoul_remove_re, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_EquipSoul_Remove_result));
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_equipsoul_reinforce_re, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_EquipSoul_Reinforce_result));
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2e_equipsoul_decompose_re, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_EquipSoul_Decompose_result));


        //=====玩家使用物品返回========
        handler.RegisterCmdHandler((int)GSCMD_CODE.gs2c_use_item_re, new UEGSCmdHandler.GSCmdHandler(On_GSCmd_Use_Item_Re));
    }
}
