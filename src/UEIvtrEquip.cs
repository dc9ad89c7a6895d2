/*
 * Models one equipment item on the client. The constructor loads the static essence record and its
 * random, upgrade and recast configs. Each later refresh of the dynamic data through
 * SetItemInfo(byte[]) ends in CalEquipProp, which rebuilds the derived ENHANCE_PROPERTY: base
 * stats, reinforce ratios and costs, gem type mask and the stored fight-power parts. Description,
 * comparison and fight-power helpers read those values, so CalEquipProp must run after DynaData
 * changes. Equip, take-off and bind flows check the host player, may open confirm boxes whose
 * callbacks resume the action, and end by sending a swap-item command.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BelraVex;

public class UEIvtrEquip : UEIvtrItem
{
    public const int MAX_GEM_NUM = 4;
    /// <summary>
    /// True when the essence's show_suit_flag equals 1; set in the constructor and carried over by
    /// the copy constructor.
    /// </summary>
    public bool ShowSuiteFlag;
    /// <summary>
    /// Copied from the essence's equipsoul_limit_star at construction.
    /// </summary>
    public int SoulStarLimit;

    /// <summary>
    /// Result of the host player's equipment check. Use sends LESS_GEM_SLOT and LESS_SOUL_STAR to
    /// confirm boxes and shows the other failures as a notice looked up by the member name.
    /// </summary>
    public enum EQUIP_STATE
    {
        OK = 0,
        ERROR,
        LEV,          //等级不符
        GENDER,       //性别不符
        PROF,         //职业不符
        LESS_GEM_SLOT, //武器改造时，打孔小于宝石数
        LESS_SOUL_STAR, //武器神魂时，需要的神魂星数小于已镶嵌的神魂星
    }

    /// <summary>
    /// Values match the essence's equip_type field, which GetEquipmentType casts directly;
    /// EQUIP_UNKNOWN is returned only when no essence record was found.
    /// </summary>
    public enum EQUIP_TYPE
    {
        EQUIP_UNKNOWN = -1,
        EQUIP_WEAPON = 0,
        EQUIP_ARMOR = 1,
        EQUIP_FASHION = 2,  //时装
        EQUIP_WING = 3,      //翅膀
        EQUIP_MAGICWEAPON = 4,  //法宝
    }

    /// <summary>
    /// NUM is 6, the count of members before it.
    /// </summary>
    public enum PROP_ENHANCE_TYPE
    {
        ATK = 0,
        DEF,
        HP,
        MP,
        MINGZHONG,
        SHANBI,
        NUM
    }

    //强化属性
    public class ENHANCE_PROPERTY
    {
        //属性
        public int damageMin;
        public int damageMax;
        /// <summary>
        /// Integer midpoint of min and max, e.g. 14 and 27 give 20; descriptions and comparisons
        /// for non-weapons show this single value.
        /// </summary>
        public int damageAvg;
        public int defence;
        public int hpAdded;
        public int mpAdded;
        public int hit;
        public int dodge;
        //强化部分
        public int reinforceLv;            //强化等级
        /// <summary>
        /// Raw table ratio for the current reinforce level, 0 at level 0; the Changed variants
        /// apply the advance multiplier and are the ones stat and fight-power math uses.
        /// </summary>
        public float reinforceRatio;          //强化系数
        public float nextReinforceRatio;      //下一级强化系数
        public float reinforceRatioChanged;   //改变后的强化系数
        public float nextRefinforceRatioChanged;//改变后的下一级强化系数
        /// <summary>
        /// Cost fields hold the data_conf entry at the current reinforce level and are zeroed once
        /// the level passes the ratio table's last index.
        /// </summary>
        public uint reinforceNeedTid;      //强化消耗的道具id
        public uint reinforceNeedCount;    //强化消耗的道具数量
        public uint reinforceNeedMoney;    //强化消耗的金钱
        public float reinforceSucRatio;       //强化成功率
        //魔器
        public int magicWeaponLevel;      //魔器等级
        public int magicWeaponExp;        //魔器经验
        public int magicWeaponSkillId;    //当前使用的技能
        public int magicWeaponSkillLevel; //当前技能的等级
        public int magicWeaponSkillNextLevel; //下一级技能等级
        /// <summary>
        /// Fixed 100-entry table allocated per instance; MemberwiseClone in Clone copies only the
        /// array reference, so a clone shares this table with its source.
        /// </summary>
        public int[] magicWeaponExpTable = new int[100];  //经验表
        //战斗力
        public float essFightPower;       //基本属性战斗力
        public int refineFightPower;      //随机属性战斗力
        public int specAddonFightPower;   //特殊属性战斗力

        /// <summary>
        /// All fields start at zero; CalEquipProp fills the stat, ratio, cost and fight-power
        /// fields.
        /// </summary>
        public ENHANCE_PROPERTY()
        {
        }
        /// <summary>
        /// Uses the host player's level as a direct index into level_limit. A missing config, or a
        /// level at or past the table length, yields 0, which makes IsTopIntensifyLvl report true
        /// for any reinforce level.
        /// </summary>
        public int reinforceMaxLv
        {
            get
            {
                ENHANCE_LEVEL_LIMIT_CONFIG levelLimitConf = UEDataUtil.GetEnhanceLevelConfig();
                int playerlevel = UEGlobal.GetHostPlayerLevel();
                if (levelLimitConf != null && playerlevel < levelLimitConf.level_limit.Length)
                {
                    int reinforceMaxLv = (int)levelLimitConf.level_limit[playerlevel];
                    return reinforceMaxLv;
                }
                return 0;
            }
        }

        /// <summary>
        /// Attack counts as present only when both ends are positive, so a min of 0 hides the whole
        /// attack line and comparison entry.
        /// </summary>
        public bool IsHasAtk()
        {
            return damageMin > 0 && damageMax > 0;
        }

        public bool IsHasDef()
        {
            return defence > 0;
        }

        public bool IsHasHpAdded()
        {
            return hpAdded > 0;
        }

        public bool IsHasMpAdded()
        {
            return mpAdded > 0;
        }

        public bool IsHasHit()
        {
            return hit > 0;
        }

        public bool IsHasDodge()
        {
            return dodge > 0;
        }

        /// <summary>
        /// Shallow copy: value fields are duplicated but magicWeaponExpTable is shared with the
        /// original.
        /// </summary>
        public ENHANCE_PROPERTY Clone()
        {
            return this.MemberwiseClone() as ENHANCE_PROPERTY;
        }
    }

    /// <summary>
    /// Order matters: the essence loads first, configs are resolved from its ids, then DynaData and
    /// EquipProp are created before CalEquipProp computes defaults. An unknown tid returns early
    /// with DynaData, EquipProp and the requirement fields unset.
    /// </summary>
    public UEIvtrEquip( uint tid, uint expire ) : base( tid, expire )
    {
        ClassID = IVTR_ITEMCLASS.ICID_EQUIP;

        DBEssence = UEDataUtil.GetEquipEssence( tid );
        if ( null == DBEssence )
        {
            return;
        }

        // No game instance is handled the same as no data manager: construction stops here, after
        // DBEssence is set but before any config, requirement, name or DynaData.
        var pEssInfo = UEGlobal.GetGame() == null ? null : UEGlobal.GetDataMan();
        if ( null == pEssInfo )
        {
            return;
        }
        DATA_TYPE DataType;
        // The random config is kept only when the returned type tag is
        // DT_EQUIPMENT_PROPERTY_RANDOM_CONFIG; when it is null, CalEquipProp uses the essence's
        // flat stats with no random bonus.
        RandomConfig = ( EQUIPMENT_PROPERTY_RANDOM_CONFIG)pEssInfo.GetData( (uint)DBEssence.prop_ran_id, ID_SPACE.ID_SPACE_CONFIG, out DataType );
        if ( DataType != DATA_TYPE.DT_EQUIPMENT_PROPERTY_RANDOM_CONFIG )
        {
            RandomConfig = null;
        }

        // Upgrade and recast configs load only when the essence enables them. Otherwise both stay
        // null, and GetUpgradeRatio then returns 0.
        if (DBEssence.can_upgrade)
        {
            UpgradeConfig = (UPGRADE_EQUIP_CONFIG)pEssInfo.GetData(DBEssence.upgrade_config_id, ID_SPACE.ID_SPACE_CONFIG, out DataType);
        }
        if (DBEssence.casting_tmpl_id > 0)
        {
            RecastConfig = (CASTING_EQUIP_CONFIG)pEssInfo.GetData(DBEssence.casting_tmpl_id, ID_SPACE.ID_SPACE_CONFIG, out DataType);
        }

        SoulStarLimit = DBEssence.equipsoul_limit_star;

        AdvanceMaxLevel = DBEssence.max_advance_level;

        // Common item data comes from the essence's item_prop before the requirement fields below
        // are copied.
        InitItemCommonData( DBEssence.item_prop );

        LevelReq = DBEssence.require_level;
        ProfReq = DBEssence.character_combo_id;
        GenderReq = DBEssence.require_gender;
        EquipMask = DBEssence.equip_mask;
        Quality = DBEssence.item_prop.item_quality;
        SuiteConfID = DBEssence.id_suit_conf;
        ShowSuiteFlag = DBEssence.show_suit_flag == 1;
        MaxGemSlotNum = DBEssence.gem_slot_num;
        Name = DBEssence.name;
        NeedDetail = true; // saved in equipment so always setted by default.
        NamePre = String.Empty;
        GemTypeMask = 0;
        // A fresh DynaData holds default dynamic values until SetItemInfo parses server bytes into
        // it.
        DynaData = new UEIvtrEquipDynaData();
        EquipProp = new ENHANCE_PROPERTY();
        // Links the advance sub-object to this item before CalEquipProp, which queries it for the
        // advance level and the reinforce ratio.
        if ( null != DynaData && null != DynaData.equip_advance )
            DynaData.equip_advance.BindIvtrEquip( this );
        // Computes EquipProp from the default dynamic data, so a new item already has base stats
        // and fight power.
        CalEquipProp();
    }

    // 拷贝构造函数
    public UEIvtrEquip( UEIvtrEquip equip ) : base( equip )
    {
        // Essence and random config references are shared. DynaData is copied through its own
        // Clone and EquipProp through ENHANCE_PROPERTY.Clone.
        DBEssence = equip.DBEssence;
        RandomConfig = equip.RandomConfig;
        DynaData = equip.DynaData.Clone();
        LevelReq = equip.LevelReq;
        ProfReq = equip.ProfReq;
        GenderReq = equip.GenderReq;
        EquipMask = equip.EquipMask;
        RefineMaxLev = equip.RefineMaxLev;
        SuiteConfID = equip.SuiteConfID;
        ShowSuiteFlag = equip.ShowSuiteFlag;
        MaxGemSlotNum = equip.MaxGemSlotNum;
        CompareDesc = equip.CompareDesc;
        GemTypeMask = equip.GemTypeMask;
        EquipProp = equip.EquipProp.Clone();
        NamePre = equip.NamePre;
        SoulStarLimit = equip.SoulStarLimit;
        AdvanceMaxLevel = equip.AdvanceMaxLevel;
    }

    /// <summary>
    /// Static template record looked up by tid; null when the tid has no equipment essence, and
    /// many methods check for that before use.
    /// </summary>
    public EQUIPMENT_ESSENCE DBEssence { get; set; }
    public EQUIPMENT_PROPERTY_RANDOM_CONFIG RandomConfig { get; set; }
    /// <summary>
    /// Per-instance dynamic state: enhance level, gems, refine addons, advance and soul. Several
    /// getters dereference it without a null check.
    /// </summary>
    public UEIvtrEquipDynaData DynaData { get; set; }
    public UPGRADE_EQUIP_CONFIG UpgradeConfig { get; set; }
    public CASTING_EQUIP_CONFIG RecastConfig { get; set; }
    public int LevelReq { get; set; }
    public uint ProfReq { get; set; }
    public uint GenderReq { get; set; }
    public uint EquipMask { get; set; }
    public int RefineMaxLev { get; set; }
    public uint SuiteConfID { get; set; }
    public uint MaxGemSlotNum { get; set; }
    public string CompareDesc { get; set; }
    public int GemTypeMask { get; set; }
    /// <summary>
    /// Derived stats. CalEquipProp rebuilds them in place, or replaces the instance when
    /// RandomConfig is null.
    /// </summary>
    public ENHANCE_PROPERTY EquipProp { get; set; }
    public string NamePre { get; set; } //师门赐福
    public int AdvanceMaxLevel { get; set; }

    /// <summary>
    /// Goes through the copy constructor, so the result has its own copies of DynaData and
    /// EquipProp.
    /// </summary>
    public override UEIvtrItem Clone()
    {
        return new UEIvtrEquip( this );
    }

    // 装备特定方法
    public override bool SetItemInfo( byte[] infoData )
    {
        // The base class parses its share of the buffer first, then DynaData parses the same
        // buffer. On a parse failure DynaData falls back to DefaultInfo instead of failing the
        // call, so this overload always returns true.
        base.SetItemInfo( infoData );
        if ( !DynaData.SetItemInfo( infoData ) )
        {
            DynaData.DefaultInfo();
        }
        if ( null != DBEssence )
        {
            Name = DBEssence.name;
        }
        // Recalculation follows the DynaData refresh because EquipProp is derived from it;
        // UpdateInfoMD5 runs after both.
        CalEquipProp();
        UpdateInfoMD5();
        return true;
    }

    /// <summary>
    /// Takes over the dynamic data of another equip item by assignment and rejects null and
    /// non-equip class ids. Unlike the byte overload, EquipProp is not recomputed here.
    /// </summary>
    public virtual bool SetItemInfo( UEIvtrItem item )
    {
        if ( item == null )
            return false;
        if ( item.ClassID != IVTR_ITEMCLASS.ICID_EQUIP )
            return false;
        UEIvtrEquip equip = (UEIvtrEquip)item;
        if ( equip == null )
            return false;
        DynaData = equip.DynaData;

        if ( null != DBEssence )
        {
            Name = DBEssence.name;
        }
        return true;
    }

    // 清空装备的附加数据
    public override bool SetEmptyInfo()
    {
        return base.SetEmptyInfo();
    }

    //判断是否可佩戴(职业性别) 针对装备
    public bool CanEquipPutOnBase( bool forverForbid )
    {
        // Items that are not equipment always pass. For equipment the host player's check decides:
        // with forverForbid false, profession, gender, error and level failures all block; with it
        // true, level is ignored. LESS_GEM_SLOT and LESS_SOUL_STAR never block here.
        if ( IsEquipment() )
        {
            EQUIP_STATE result = UEGlobal.GetHostPlayer().CanUseEquipment( this );
            //永久禁止角色无法佩戴
            if ( !forverForbid )
            {
                if ( result == EQUIP_STATE.PROF || result == EQUIP_STATE.GENDER || result == EQUIP_STATE.ERROR || result == EQUIP_STATE.LEV ) return false;
            }
            else  //只要是永久禁止 角色就不能佩戴 等级就忽略
            {
                if ( result == EQUIP_STATE.PROF || result == EQUIP_STATE.GENDER || result == EQUIP_STATE.ERROR ) return false;
            }
        }
        return true;
    }

    // IVTR_EQUIP_PACK 使用道具--装备 	1.换下装备 2.不满足条件的装备进包裹提示
    public bool Use( IVTR_TYPE packType, int slotPack, int slotEquipment = -1 )
    {
        // Routes by source pack. From IVTR_EQUIPMENT it takes the item off; from IVTR_EQUIP_PACK
        // it checks requirements, may prompt, then equips. Any other pack returns false once
        // CanUse has passed.
        if ( !CanUse( packType, slotPack ) )
        {
            return false;
        }
        // When slotEquipment is -1, slotPack itself names the worn slot to vacate.
        if ( packType == IVTR_TYPE.IVTR_EQUIPMENT )
            return TakeOffItem( slotEquipment == -1 ? slotPack : slotEquipment );
        else if ( packType == IVTR_TYPE.IVTR_EQUIP_PACK )
        {
            // A failed check always returns false. Gem and soul-star shortfalls open a confirm box
            // whose OK handler jumps to the matching inlay panel, with slotEquipment passed as
            // info1.
            EQUIP_STATE reason = UEGlobal.GetHostPlayer().CanUseEquipment( this );
            if ( reason != EQUIP_STATE.OK )
            {
                if ( reason == EQUIP_STATE.LESS_GEM_SLOT )
                {
                    string message = UEGlobal.GetString( "GEM_REFINE_UNLAY" );
                    UEGlobal.PopupMsgBox( DlgMsgBox.MB_STYLE.OK_CANCEL, message, UEGlobal.GetString( "GEM_REFINE_TITLE" ), UnlayConfirm, slotEquipment );
                }
                else if ( reason == EQUIP_STATE.LESS_SOUL_STAR )
                {
                    string message = UEGlobal.GetString( "EQUIP_SOUL_UNLAY_CONFIRM" );
                    UEGlobal.PopupMsgBox( DlgMsgBox.MB_STYLE.OK_CANCEL, message, UEGlobal.GetString( "GEM_REFINE_TITLE" ), UnlaySoulConfirm, slotEquipment );
                }
                else
                {
                    // Other failures show a notice keyed by the enum member name; for example LEV
                    // looks up EQUIP_STATE_LEV.
                    UEGlobal.ShowNotify( UEGlobal.GetString( "EQUIP_STATE_" + reason ), DlgTipMan.MessageType.ERROR );
                }
                return false;
            }

            //如果装备没有绑定的话，需要绑定
            if ( 0 != ( BindState & 2u ) && !IsBind() )
            {
                // When bit 1 of BindState is set and the item is not yet bound, equipping waits on
                // the confirm box. Both slots travel as info1 and info2, and BoundAndEquipCallBack
                // finishes on OK. This call returns false because nothing has been sent yet.
                UEGlobal.PopupMsgBox( DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString( "EQUIP_BIND_CONFIRM" ), null, BoundAndEquipCallBack, slotPack, slotEquipment );
                return false;
            }

            return EquipItem( slotPack, slotEquipment );
        }

        return false;
    }

    /// <summary>
    /// OK handler for the gem shortfall prompt. It opens the equip main dialog on its gem page,
    /// switches the gem dialog to inlay and selects the slot from info1. Each step is skipped when
    /// its dialog is not found, and Cancel does nothing.
    /// </summary>
    void UnlayConfirm( DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null )
    {
        if ( whichBtn == DlgMsgBox.MB_BUTTON.OK )
        {
            // info1 must hold a boxed int; the unboxing cast throws for any other type.
            int slotNum = (int)info1;

            DlgEquipMain equipMain = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>( false );
            if ( equipMain != null )
            {
                equipMain.OpenChild( DlgEquipMain.ChildPanelEnum.gem );
            }

            DlgGemMain gemMain = UEGlobal.GetUIMan().GetDialog<DlgGemMain>();
            if ( gemMain != null )
            {
                gemMain.ShowChild( DlgGemMain.GEM_CHILD.GEM_INLAY );
            }

            DlgGemInlay gemInlay = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
            if ( gemInlay != null )
            {
                gemInlay.SelectEquip( slotNum );
            }
        }
    }

    /// <summary>
    /// Soul-star counterpart of UnlayConfirm: it opens the equip-soul page and selects the slot
    /// from info1 in the soul inlay dialog.
    /// </summary>
    void UnlaySoulConfirm( DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null )
    {
        if ( whichBtn == DlgMsgBox.MB_BUTTON.OK )
        {
            int slotNum = (int)info1;

            DlgEquipMain equipMain = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>( false );
            if ( equipMain != null )
            {
                equipMain.OpenChild( DlgEquipMain.ChildPanelEnum.equipSoul );
            }

            DlgEquipSoulInlay equipSoulInlay = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulInlay>();
            if ( equipSoulInlay != null )
            {
                equipSoulInlay.SelectEquip( slotNum );
            }
        }
    }

    /// <summary>
    /// Runs after the bind prompt. The item is fetched again from the host equip pack at info1's
    /// slot, and EquipItem runs on that instance with info2 as the target. Nothing happens if that
    /// slot is now empty.
    /// </summary>
    void BoundAndEquipCallBack( DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null )
    {
        if ( whickBtn == DlgMsgBox.MB_BUTTON.OK )
        {
            int slotPack = (int)info1;
            int slotEquip = (int)info2;
            UEIvtrEquip equip = (UEIvtrEquip)UEGlobal.GetHostEquipPack().GetItem( slotPack );
            if ( equip != null )
                equip.EquipItem( slotPack, slotEquip );
        }
    }

    //实际上装备类物品，最终走到这个检查，但已经不用检查了
    public override ItemUseError CheckItemIconState()
    {
        // Equipment with no essence record reports ERR_COMMON; otherwise the base class decides.
        if ( DBEssence == null )
            return ItemUseError.ERR_COMMON;

        return base.CheckItemIconState();
    }

    /// <summary>
    /// Chooses the worn slot and sends the swap; true means the request was sent, not that it was
    /// accepted. With slotEquipment -1 every slot index is scanned: the first slot allowed by
    /// EquipMask is kept as a fallback, and the first allowed empty slot wins. Example: mask allows
    /// 8 and 9, 8 occupied, 9 empty gives 9; both occupied gives 8, replacing the worn item.
    /// </summary>
    public bool EquipItem( int slotPack, int slotEquipment = -1 )
    {
        //判断槽位
        int retSlot = -1;
        int avilbleSlot = -1;
        int finalSlot = -1;
        if ( slotEquipment == -1 )
        {
            //空余槽
            for ( int i = 0; i < (int)EQUIPMENT_SLOT.EQUIPMENT_SIZE; i++ )
            {
                if ( !CanEquippedToSlot( (EQUIPMENT_SLOT)i ) )
                {
                    continue;
                }
                // Only the first allowed slot is recorded, so the fallback is the lowest allowed
                // index.
                if ( avilbleSlot < 0 ) avilbleSlot = i;
                UEIvtrItem equipItem = UEGlobal.GetPackItem( IVTR_TYPE.IVTR_EQUIPMENT, i );
                if ( null == equipItem && retSlot < 0 )
                {
                    retSlot = i;
                    break;
                }
            }
            // A mask that allows no slot returns false without sending anything.
            if ( retSlot >= 0 ) finalSlot = retSlot;
            else if ( avilbleSlot >= 0 ) finalSlot = avilbleSlot;
            else return false;
        }
        else
        {
            // An explicit slotEquipment is used as given, without the mask check the scan applies.
            finalSlot = slotEquipment;
        }

        // Sends the swap from slotPack to the chosen worn slot, then raises the put-on help event
        // with this item's template id.
        UEC2SCmd.CmdSwapItem( IVTR_TYPE.IVTR_EQUIP_PACK, IVTR_TYPE.IVTR_EQUIPMENT, slotPack, finalSlot );
        if ( null != UEGlobal.GetHelpMan() ) UEGlobal.GetHelpMan().OnHelpEvent( ( int)HELP_EVENT_TYPE.HELP_EVENT_TYPE_PutonWeapon, (int)this.Tid, -1, null );
        //如果这时候弹着 装备比较或详细界面 关闭
        DlgEquipHover dlgEquipHover = UEGlobal.GetUIMan().GetDialog<DlgEquipHover>();
        // Compared by reference, so a hover panel showing another item with the same template
        // stays open.
        if ( null != dlgEquipHover && null != dlgEquipHover.CurEquip && dlgEquipHover.CurEquip == this )
        {
            dlgEquipHover.Close();
        }
        return true;
    }

    /// <summary>
    /// Needs a free cell in the host equip pack as the destination. With no pack or no empty cell
    /// it shows the pack-full notice and returns false. Otherwise it sends the swap from the worn
    /// slot to that cell and returns true without waiting for a reply.
    /// </summary>
    public bool TakeOffItem( int slot )
    {
        UEInventory PackE = UEGlobal.GetHostEquipPack();
        int EmptyIndex = PackE == null ? -1 : PackE.SearchEmpty();
        if ( EmptyIndex < 0 )
        {
            UEGlobal.ShowNotify( UEGlobal.GetString( "HOST_PACK_FULL" ), DlgTipMan.MessageType.ERROR );
            return false;
        }

        UEC2SCmd.CmdSwapItem( IVTR_TYPE.IVTR_EQUIPMENT, IVTR_TYPE.IVTR_EQUIP_PACK, slot, EmptyIndex );
        return true;
    }

    /// <summary>
    /// Picks the worn slot this item would use, scanning slots in enum order from WEAPON. Indices
    /// below 8 return the first slot the mask allows. For an allowed index of 8 or more it decides
    /// between RING1 and RING2 only. INVALID means no slot matched.
    /// </summary>
    public EQUIPMENT_SLOT GetEquipSlot()
    {
        for (EQUIPMENT_SLOT slot = EQUIPMENT_SLOT.WEAPON; slot < EQUIPMENT_SLOT.EQUIPMENT_SIZE; ++slot)
        {
            if ((int)slot < 8)
            {
                if (CanEquippedToSlot(slot))
                {
                    return slot;
                }
            }
            else if (CanEquippedToSlot(slot))
            {
                UEInventory equipPack = UEGlobal.GetHostEquipment();
                int ring1 = 0;
                int ring2 = 0;

                UEIvtrEquip ivtrRing1 = (UEIvtrEquip)equipPack.GetItem( (int)EQUIPMENT_SLOT.RING1 );
                UEIvtrEquip ivtrRing2 = (UEIvtrEquip)equipPack.GetItem( (int)EQUIPMENT_SLOT.RING2 );

                // Reference checks come first, so a ring that is already worn reports its own slot
                // instead of being compared with itself.
                if ( null != ivtrRing1 && ( ivtrRing1 == this ) )
                {
                    return EQUIPMENT_SLOT.RING1;
                }

                if ( null != ivtrRing2 && ( ivtrRing2 == this ) )
                {
                    return EQUIPMENT_SLOT.RING2;
                }

                // With both rings worn, the lower fight power is replaced: 300 in RING1 and 250 in
                // RING2 pick RING2, and equal values pick RING1. With one free ring, the free one
                // is returned, RING1 first.
                if ( null != ivtrRing1 && null != ivtrRing2 )
                {
                    ring1 = ivtrRing1.GetFinalFightPower( false );
                    ring2 = ivtrRing2.GetFinalFightPower( false );
                    if ( ring1 <= ring2 )
                    {
                        return EQUIPMENT_SLOT.RING1;
                    }
                    else
                    {
                        return EQUIPMENT_SLOT.RING2;
                    }
                }
                else if ( null != ivtrRing1 && null == ivtrRing2 )
                {
                    return EQUIPMENT_SLOT.RING2;
                }
                else if ( null == ivtrRing1 && null != ivtrRing2 )
                {
                    return EQUIPMENT_SLOT.RING1;
                }
                else if ( null == ivtrRing1 && null == ivtrRing2 )
                {
                    return EQUIPMENT_SLOT.RING1;
                }
            }
        }

        return EQUIPMENT_SLOT.INVALID;
    }

    //能否装在对应部位
    public bool CanEquippedToSlot( EQUIPMENT_SLOT equipslot )
    {
        // Bit n of EquipMask allows slot n; for example, slot 3 tests mask & 8.
        return ( 0u == ( EquipMask & ( 1u << (int)equipslot ) ) ) ? false : true;
    }

    //能否被对应职业装备
    public bool CanEquippedToProf( int prof )
    {
        // Same bit scheme over ProfReq, indexed by profession number; profession 1 tests the bit
        // with value 2.
        return ( 0u == ( ProfReq & ( 1u << prof ) ) ) ? false : true;
    }

    //能否被对应性别装备
    public bool CanEquippedToGender( int gender )
    {
        // A GenderReq of 2 accepts either gender; otherwise it must equal the given value exactly.
        return ( GenderReq == gender || 2 == GenderReq ) ? true : false;
    }

    //能否被主角装备
    public bool CanEquippedToHost()
    {
        // False when there is no host player; otherwise both the profession and the gender check
        // must pass. Level is not considered here.
        if ( null != UEGlobal.GetHostPlayer() )
        {
            if ( CanEquippedToProf( UEGlobal.GetHostPlayer().Profession ) && CanEquippedToGender( UEGlobal.GetHostPlayer().Gender ) )
                return true;
            else
                return false;
        }
        return false;
    }

    public int GetLevelRequirement()
    {
        // Returns 1 for an item without an essence. A positive upgrade_level replaces LevelReq
        // even when it is smaller: LevelReq 40 with upgrade_level 60 reports 60, and upgrade_level
        // 0 keeps 40.
        if ( DBEssence == null )
            return 1;

        //装备强化升阶后 大于该装备等级现实强化升阶后的等级
        if (DynaData != null && DynaData.upgrade_level > 0)
        {
            return DynaData.upgrade_level;
        }

        return LevelReq;
    }

 
    public virtual EQUIP_TYPE GetEquipmentType()
    {
        return DBEssence == null ? EQUIP_TYPE.EQUIP_UNKNOWN : (EQUIP_TYPE)DBEssence.equip_type;
    }

    public virtual int GetEquipmentLevel()
    {
        return DBEssence == null ? 0 : DBEssence.level;
    }

    public bool IsWeapon()
    {
        return ( GetEquipmentType() == EQUIP_TYPE.EQUIP_WEAPON );
    }

    public bool IsArmor()
    {
        return ( GetEquipmentType() == EQUIP_TYPE.EQUIP_ARMOR );
    }

    public bool IsFashion()
    {
        return ( GetEquipmentType() == EQUIP_TYPE.EQUIP_FASHION );
    }

    public override bool CompareItemSequence( UEIvtrItem item )
    {
        // Sort predicate: returns true when this item should come before item. Between equips the
        // keys are enhance level, quality and required level, each higher first, then the smaller
        // equip_mask first. Full ties and non-equip pairs fall through to the base comparison.
        if ( item == null )
            return false;
        if ( ClassID == item.ClassID )
        {
            UEIvtrEquip eLeft = (UEIvtrEquip)item;
            if ( DynaData.enhance_level > eLeft.DynaData.enhance_level )
                return true;
            if ( DynaData.enhance_level < eLeft.DynaData.enhance_level )
                return false;

            if ( Quality > eLeft.Quality )
                return true;
            if ( Quality < eLeft.Quality )
                return false;

            if ( DBEssence.require_level > eLeft.DBEssence.require_level )
                return true;
            if ( DBEssence.require_level < eLeft.DBEssence.require_level )
                return false;

            if ( DBEssence.equip_mask < eLeft.DBEssence.equip_mask )
                return true;
            if ( DBEssence.equip_mask > eLeft.DBEssence.equip_mask )
                return false;
        }
        return base.CompareItemSequence( item );
    }



    /// <summary>
    /// Level is 1-based into ratio_addon. Levels below 1 give 0, and the index is capped at 39, so
    /// level 45 reads the same entry as level 40. Without an ext_ID or a matching
    /// ENHANCE_ADDON_CONFIG it returns 0.
    /// </summary>
    public float GetEnhanceRatio( int level )
    {
        int index = level - 1;
        if ( index < 0 )
        {
            return 0f;
        }

        if ( index >= 40 )
            index = 40 - 1;

        uint extID = DBEssence.ext_ID;
        if ( 0 != extID )
        {
            DATA_TYPE DataType;
            var pEnhanceRatioCfg = (ENHANCE_ADDON_CONFIG)UEGlobal.GetDataMan().GetData( extID, ID_SPACE.ID_SPACE_CONFIG, out DataType );
            if ( null != pEnhanceRatioCfg && DATA_TYPE.DT_ENHANCE_ADDON_CONFIG == DataType )
            {
                return pEnhanceRatioCfg.ratio_addon[index];
            }
        }

        return 0f;
    }

    #region 宝石
    /// <summary>
    /// Counts non-zero gem ids in inlay_id, so empty sockets anywhere are skipped: {5, 0, 7, 0}
    /// gives 2. Returns 0 when DynaData or the array is null.
    /// </summary>
    public int GetNowGemNum()
    {
        if ( null == DynaData || null == DynaData.inlay_id )
        {
            return 0;
        }

        int length = DynaData.inlay_id.Length;
        int num = 0;
        for ( int i = 0; i < length; i++ )
        {
            if ( DynaData.inlay_id[ i ] != 0 )
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// GetSlotNum and GetOpenHoleNum both return inlay_num, the count of opened sockets, not of
    /// filled ones.
    /// </summary>
    public int GetSlotNum()
    {
        return DynaData.inlay_num;
    }

    /// <summary>
    /// Returns the array stored in DynaData itself, so writes through the result change the item's
    /// gem data.
    /// </summary>
    public uint[] GetInlayGem()
    {
        if ( null != DynaData )
        {
            return DynaData.inlay_id;
        }
        else
        {
            return null;
        }
    }

    public int GetOpenHoleNum()
    {
        return DynaData.inlay_num;
    }
    #endregion

    #region 洗练，强化，宝石镶嵌，武器打孔需求判断
    //是否可以洗练
    public UI_ERROR_CODE CheckCanBaptize()
    {
        // Succeeds when at least one refine slot has a non-zero id; an equip whose refine slots
        // are all empty gets ERRORCODE_30.
        int maxNum = DynaData.refine_addon.Length;
        for ( int i = 0; i < maxNum; i++ )
        {
            if ( DynaData.refine_addon[ i ].id != 0 )
            {
                return UI_ERROR_CODE.ERRORCODE_SUCCESS;
            }
        }
        return UI_ERROR_CODE.ERRORCODE_30;
    }

    /// <summary>
    /// Returns the first refine slot whose config prop_type equals refineId. Returns -1 when none
    /// matches, when DynaData is null or when configs cannot be resolved. Null slots are skipped.
    /// </summary>
    public int GetRefineIndex( int refineId )
    {
        if ( DynaData == null )
        {
            return -1;
        }
        int index = -1;
        int maxNum = DynaData.refine_addon.Length;
        for ( int i = 0; i < maxNum; i++ )
        {
            if ( null == DynaData.refine_addon[ i ] )
            {
                continue;
            }
            DATA_TYPE type;
            var refineAddonCfg = null == UEGlobal.GetDataMan() ? null : UEGlobal.GetDataMan().GetData( (uint)DynaData.refine_addon[ i ].id, ID_SPACE.ID_SPACE_CONFIG, out type ) as REFINE_ADDON_CONFIG;
            if ( null != refineAddonCfg && refineAddonCfg.prop_type == refineId )
            {
                index = i;
                break;
            }
        }

        return index;
    }

    //是否可以强化
    public UI_ERROR_CODE CheckCanIntensify()
    {
        //等级限制
        if ( IsTopIntensifyLvl() )
        {
            return UI_ERROR_CODE.ERRORCODE_26;
        }

        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }

    //是否可以镶嵌
    public UI_ERROR_CODE CheckCanInlay()
    {
        // Full when the filled gems reach the opened socket count; for example, 2 filled of 2 open
        // returns ERRORCODE_29.
        if ( GetNowGemNum() >= DynaData.inlay_num )
        {
            return UI_ERROR_CODE.ERRORCODE_29;
        }
        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }

    //是否可以拆卸
    public UI_ERROR_CODE CheckCanUninlay()
    {
        // Removing a gem needs at least one filled socket; otherwise the result is ERRORCODE_14.
        if ( GetNowGemNum() > 0 )
        {
            return UI_ERROR_CODE.ERRORCODE_SUCCESS;
        }
        return UI_ERROR_CODE.ERRORCODE_14;
    }

    /// <summary>
    /// True once the reinforce level reaches the cap from reinforceMaxLv. Because that cap is 0
    /// when the level table lookup fails, the check is then true at every level.
    /// </summary>
    public bool IsTopIntensifyLvl()
    {
        return EquipProp.reinforceLv >= EquipProp.reinforceMaxLv;
    }

    //装备强化转移来源条件
    public UI_ERROR_CODE CheckCanIntensifyTransferSrc()
    {
        //需要装备强化>0
        if ( EquipProp == null || EquipProp.reinforceLv <= 0 )
        {
            return UI_ERROR_CODE.ERRORCODE_3;
        }

        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }


    //装备强化转移目标条件
    public UI_ERROR_CODE CheckCanIntensifyTransferDst( IVTR_TYPE packType, int slot )
    {
        // This item is the transfer source and the destination is read from packType and slot. A
        // missing pack, item or EquipProp on either side yields ERRORCODE_1.
        var packSet = UEGlobal.GetHostPackSet() == null ? null : UEGlobal.GetHostPackSet().GetPack( packType );
        if ( null == packSet )
        {
            return UI_ERROR_CODE.ERRORCODE_1;
        }

        UEIvtrItem dstItem = packSet.GetItem( slot );
        if ( null == dstItem )
        {
            return UI_ERROR_CODE.ERRORCODE_1;
        }

        // The destination slot must hold a UEIvtrEquip; any other item type makes this cast throw.
        UEIvtrEquip dstEquip = (UEIvtrEquip)( dstItem );

        if ( null == dstEquip || null == dstEquip.EquipProp || null == EquipProp )
        {
            return UI_ERROR_CODE.ERRORCODE_1;
        }

        //部位验证
        if ( 0 == ( EquipMask & dstEquip.EquipMask ) )
        {
            // Both items must share at least one slot bit; masks 4 and 6 share bit 2 and pass.
            return UI_ERROR_CODE.ERRORCODE_4;
        }

        //强化验证
        if ( dstEquip.EquipProp.reinforceLv <= EquipProp.reinforceLv )
        {
            // Passes only when the destination's reinforce level is strictly above this item's;
            // equal levels give ERRORCODE_5.
            return UI_ERROR_CODE.ERRORCODE_5;
        }

        //等级
        if ( dstEquip.GetLevelRequirement() > GetLevelRequirement() )
        {
            // A destination whose level requirement exceeds this item's is rejected with
            // ERRORCODE_6. Both sides use GetLevelRequirement, so upgrade levels count.
            return UI_ERROR_CODE.ERRORCODE_6;
        }

        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }
    #endregion
    //显示成百分比
    protected int VisualizeFloatPercent( int p )
    {
        // Scales by 100 and adds 0.5 before truncating. With an int input and non-negative p the
        // half never changes the result: 3 becomes 300.
        return (int)( p * 100 + 0.5f );
    }

    #region 公式计算

    public float GetUpgradeRatio( int lv )
    {
        // Upgrade level is 1-based into all_upgrade_ratio, so level 2 reads entry 1. Level 0,
        // levels past the table and a missing upgrade config give 0.
        if ( DynaData != null && UpgradeConfig != null && lv > 0 && lv <= UpgradeConfig.all_upgrade_ratio.Length )
            return UpgradeConfig.all_upgrade_ratio[ lv - 1 ];
        return 0;
    }

    /// <summary>
    /// Total value of a base stat after reinforce and upgrade bonuses, with the two breakdown parts
    /// dropped; used for comparison props.
    /// </summary>
    public int GetCompareAttribute( int essenceNum )
    {
        int reinforceAdd = 0;
        int upgradeAdd = 0;

        return GetAddAttribute( essenceNum, ref reinforceAdd, ref upgradeAdd );
    }

    //计算装备属性强化的附加属性
    protected int GetAddAttribute( int essenceNum, ref int reinforceAdd, ref int upgradeAdd )
    {
        // The reinforce ratio counts only when the level is positive and uses the advance-adjusted
        // value. The upgrade ratio comes from the current upgrade level when an upgrade config
        // exists.
        float upgradeRatio = 0;
        float reinforceRatio = 0;

        if ( null != EquipProp && EquipProp.reinforceLv > 0 )
        {
            reinforceRatio = EquipProp.reinforceRatioChanged;
        }

        if ( null != UpgradeConfig )
        {
            upgradeRatio = GetUpgradeRatio( DynaData.upgrade_level );
        }

        return GetAddAttribute( essenceNum, reinforceRatio, upgradeRatio, out reinforceAdd, out upgradeAdd );
    }

    /// <summary>
    /// Turns the additive ratios into multipliers and splits the result. final =
    /// Ceil(base×(1+r)×(1+u)), upgradeAdd = Ceil(base×(1+u)) − base, and reinforceAdd is the
    /// remainder, so base plus both parts equals final. Example: base 100, r 0.5, u 0.25 give
    /// Ceil(187.5), i.e. 188, then upgradeAdd 25 and reinforceAdd 63.
    /// </summary>
    public int GetAddAttribute( int essenceNum, float reinforceRatio, float upgradeRatio, out int reinforceAdd, out int upgradeAdd )
    {
        reinforceRatio = reinforceRatio + 1;
        upgradeRatio = upgradeRatio + 1;

        //其实需要减去bEssence的，这里只是传个显示的值，不用减
        int finalAttre = BelraVex.UEMathUtil.Ceil( essenceNum * reinforceRatio * upgradeRatio );
        upgradeAdd = BelraVex.UEMathUtil.Ceil( essenceNum * upgradeRatio ) - essenceNum;
        reinforceAdd = finalAttre - essenceNum - upgradeAdd;

        return finalAttre;
    }

    #endregion
    #region 装备基础描述
    /// <summary>
    /// Builds the attack line, or returns null. With isRecast, stats are previewed from
    /// recast_prop_ratio applied to the random config instead of the current EquipProp. Weapons
    /// show a min–max range and other equips the average. The shown values include the upgrade
    /// bonus, and when reinforced the EXT format adds the reinforce bonus separately.
    /// </summary>
    protected string GetAttackDesc( bool isRecast = false )
    {
        int min = 0, max = 0, average = 0;
        if ( isRecast )
        {
            if ( null == DynaData.recast_prop_ratio )
            {
                return null;
            }
            if ( null == RandomConfig )
            {
                return null;
            }
            // The variance bonus is added to both ends, then the max-only bonus raises the top.
            // min_dmg 10, max_dmg 20, minR 4 and maxR 3 give 14 to 27, with average 20 by integer
            // division.
            int minR = (int)( RandomConfig.dmg_var_point[ 5 ] * DynaData.recast_prop_ratio.dmg );
            min = DBEssence.min_dmg + minR;
            max = DBEssence.max_dmg + minR;
            int maxR = (int)( RandomConfig.dmg_max_point[ 5 ] * DynaData.recast_prop_ratio.dmg_var );
            max = max + maxR;
            average = (int)( max + min ) / 2;
            if ( min <= 0 || max <= 0 )
            {
                return null;
            }
        }
        else
        {
            if ( !EquipProp.IsHasAtk() )
            {
                return null;
            }
            min = EquipProp.damageMin;
            max = EquipProp.damageMax;
            average = EquipProp.damageAvg;
        }
        string desc = string.Empty;
        string str = UEGlobal.GetString( "ATTACK" );
        if ( IsWeapon() )
        {
            int minAdd = 0, minUpgradeAdd = 0;
            // Each end goes through GetAddAttribute on its own, so rounding applies per end;
            // reinforce parts land in minAdd and maxAdd and upgrade parts in the second refs.
            GetAddAttribute( min, ref minAdd, ref minUpgradeAdd );
            int maxAdd = 0, maxUpgradeAdd = 0;
            GetAddAttribute( max, ref maxAdd, ref maxUpgradeAdd );

            // The format is chosen by the current reinforce level, even in recast mode.
            if ( EquipProp.reinforceLv > 0 )
                desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_RANGE_INT_EXT_FORMAT" ), str, min + minUpgradeAdd, max + maxUpgradeAdd, minAdd, maxAdd );
            else
                desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_RANGE_INT_FORMAT" ), str, min + minUpgradeAdd, max + maxUpgradeAdd );
        }
        else
        {
            int Add = 0, upgradeAdd = 0;
            GetAddAttribute( average, ref Add, ref upgradeAdd );
            if ( EquipProp.reinforceLv > 0 )
                desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_EXT_FORMAT" ), str, average + upgradeAdd, Add );
            else
                desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_FORMAT" ), str, average + upgradeAdd );
        }
        return desc;
    }

    protected string GetDefenceDesc( bool isRecast = false )
    {
        int defence = 0;
        if ( isRecast )
        {
            if ( null == DynaData.recast_prop_ratio )
            {
                return null;
            }
            if ( null == RandomConfig )
            {
                return null;
            }
            // Recast defence preview: essence defence plus def_point[5] scaled by the recast def
            // ratio; a non-positive total hides the line.
            int defR = (int)( RandomConfig.def_point[ 5 ] * DynaData.recast_prop_ratio.def );
            defence = DBEssence.defence + defR;
            if ( defence <= 0 )
            {
                return null;
            }
        }
        else
        {
            if ( !EquipProp.IsHasDef() )
            {
                return null;
            }
            defence = EquipProp.defence;
        }

        // Names are swapped relative to the callee: upgradeAdd receives the reinforce part and
        // upgradeEssAdd the upgrade part. The base shown is defence plus the upgrade part, and the
        // extension is the reinforce bonus.
        int upgradeAdd = 0, upgradeEssAdd = 0;
        GetAddAttribute( defence, ref upgradeAdd, ref upgradeEssAdd );

        string desc = string.Empty;
        string str = UEGlobal.GetString( "DEFENCE" );
        if ( EquipProp.reinforceLv > 0 )
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_EXT_FORMAT" ), str, defence + upgradeEssAdd, upgradeAdd );
        else
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_FORMAT" ), str, defence + upgradeEssAdd );
        return desc;
    }

    protected string GetHpDesc( bool isRecast = false )
    {
        int hp = 0;
        if ( isRecast )
        {
            if ( null == DynaData.recast_prop_ratio )
            {
                return null;
            }
            if ( null == RandomConfig )
            {
                return null;
            }
            // HP uses hp_point[5] and the max_hp recast ratio, the same way the defence path does.
            int hpR = (int)( RandomConfig.hp_point[ 5 ] * DynaData.recast_prop_ratio.max_hp );
            hp = DBEssence.hp + hpR;
            if ( hp <= 0 )
            {
                return null;
            }
        }
        else
        {
            if ( !EquipProp.IsHasHpAdded() )
            {
                return null;
            }
            hp = EquipProp.hpAdded;
        }
        int upgradeAdd = 0, upgradeEssAdd = 0;
        GetAddAttribute( hp, ref upgradeAdd, ref upgradeEssAdd );

        string desc = string.Empty;
        string str = UEGlobal.GetString( "HP" );
        if ( EquipProp.reinforceLv > 0 )
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_EXT_FORMAT" ), str, hp + upgradeEssAdd, upgradeAdd );
        else
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_FORMAT" ), str, hp + upgradeEssAdd );
        return desc;
    }

    protected string GetHitDesc( bool isRecast = false )
    {
        int hit = 0;
        if ( isRecast )
        {
            if ( null == DynaData.recast_prop_ratio )
            {
                return null;
            }
            if ( null == RandomConfig )
            {
                return null;
            }
            // Hit and dodge read index 3 of their point arrays, whereas damage, defence and HP use
            // index 5.
            int hitR = (int)( RandomConfig.hit_point[ 3 ] * DynaData.recast_prop_ratio.attack );
            hit = DBEssence.hit + hitR;
            if ( hit <= 0 )
            {
                return null;
            }
        }
        else
        {
            if ( !EquipProp.IsHasHit() )
            {
                return null;
            }
            hit = EquipProp.hit;
        }
        int hitAdd = 0, hitUpgradeAdd = 0;
        GetAddAttribute( hit, ref hitAdd, ref hitUpgradeAdd );

        string desc = string.Empty;
        string str = UEGlobal.GetString( "HIT" );
        if ( EquipProp.reinforceLv > 0 )
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_EXT_FORMAT" ), str, hit + hitUpgradeAdd, hitAdd );
        else
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_FORMAT" ), str, hit + hitUpgradeAdd );
        return desc;
    }

    protected string GetDodgeDesc( bool isRecast = false )
    {
        int dodge = 0;
        if ( isRecast )
        {
            if ( null == DynaData.recast_prop_ratio )
            {
                return null;
            }
            if ( null == RandomConfig )
            {
                return null;
            }
            // Dodge pairs jouk_point with the armor ratio and is shown under the ARMOR label.
            int dodgeR = (int)( RandomConfig.jouk_point[ 3 ] * DynaData.recast_prop_ratio.armor );
            dodge = DBEssence.dodge + dodgeR;
            if ( dodge <= 0 )
            {
                return null;
            }
        }
        else
        {
            if ( !EquipProp.IsHasDodge() )
            {
                return null;
            }
            dodge = EquipProp.dodge;
        }

        int dodgeAdd = 0, upgradeAdd = 0;
        GetAddAttribute( dodge, ref dodgeAdd, ref upgradeAdd );

        string desc = string.Empty;
        string str = UEGlobal.GetString( "ARMOR" );
        if ( EquipProp.reinforceLv > 0 )
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_EXT_FORMAT" ), str, dodge + upgradeAdd, dodgeAdd );
        else
            desc += string.Format( UEGlobal.GetString( "EQUIP_PROP_INT_FORMAT" ), str, dodge + upgradeAdd );
        return desc;
    }

    /// <summary>
    /// Collects the five base lines in a fixed order (attack, defence, HP, hit, dodge) and drops
    /// any that come back null or empty; MP never appears.
    /// </summary>
    public List<string> GetBasePropDesc( bool isRecast = false )
    {
        List<string> retList = new List<string>();
        string desc = null;

        desc = GetAttackDesc( isRecast );
        if ( !string.IsNullOrEmpty( desc ) )
        {
            retList.Add( desc );
        }

        desc = GetDefenceDesc( isRecast );
        if ( !string.IsNullOrEmpty( desc ) )
        {
            retList.Add( desc );
        }

        desc = GetHpDesc( isRecast );
        if ( !string.IsNullOrEmpty( desc ) )
        {
            retList.Add( desc );
        }

        desc = GetHitDesc( isRecast );
        if ( !string.IsNullOrEmpty( desc ) )
        {
            retList.Add( desc );
        }

        desc = GetDodgeDesc( isRecast );
        if ( !string.IsNullOrEmpty( desc ) )
        {
            retList.Add( desc );
        }
        return retList;
    }
    #endregion

    // 返回强化等级
    // 没有强化返回-1
    protected virtual int GetSpecialLvl( string fmt )
    {
        // Returns the reinforce level when it is positive, otherwise -1, including when EquipProp
        // is null.
        int lvl = ( null != EquipProp ? EquipProp.reinforceLv : 0 );
        if ( lvl > 0 )
        {
            fmt = string.Format( "+{0}", lvl );
            return lvl;
        }

        return -1;
    }

    /// <summary>
    /// Produces the suite header, one entry per suite part and one entry per active addon. All
    /// three outputs are null when the item has no suite id or the suite config is missing. Worn
    /// state comes from GetSuitCurEquipCount without the put-on assumption.
    /// </summary>
    public void GetSuiteEquipDesc( out string suitename, out string[] equipnames, out string[] addondescs )
    {
        if ( 0 == DBEssence.id_suit_conf )
        {
            suitename = null;
            equipnames = null;
            addondescs = null;
            return;
        }

        DATA_TYPE DataType;
        var pSuitConfig = UEGlobal.GetDataMan().GetData( DBEssence.id_suit_conf, ID_SPACE.ID_SPACE_CONFIG, out DataType ) as SUITE_CONFIG;
        if ( null == pSuitConfig || DATA_TYPE.DT_SUITE_CONFIG != DataType )
        {
            suitename = null;
            equipnames = null;
            addondescs = null;
            return;
        }

        bool[] arrEquiped;   // 套装中各个装备是否已被穿戴
        // count is the number of worn suite parts, and arrEquiped flags which part positions are
        // worn.
        int count = GetSuitCurEquipCount( false, out arrEquiped );

        // 计算参数总数
        int paramcount = 0;
        int i;
        // The denominator counts non-zero parts: parts {101, 102, 0, 103} give 3, while the name
        // array keeps length 4.
        for ( i = 0; i < pSuitConfig.equip_parts.Length; i++ )
        {
            if ( pSuitConfig.equip_parts[ i ] > 0 )
                paramcount++;
        }

        // 套装名字
        suitename = String.Format( UEGlobal.GetString( "EQUIP_PROP_SUIT_NAME" ), pSuitConfig.name, count, paramcount );

        // 关联装备
        equipnames = new String[ pSuitConfig.equip_parts.Length ];
        // Names are filled only for indices below that count and only when the worn array matches
        // the parts length; other entries stay null. State 2 marks a worn part and 0 one not worn.
        if ( null != arrEquiped && arrEquiped.Length == pSuitConfig.equip_parts.Length )
        {
            int state; // 具体描述文字格式：0-禁用 2-启用
            for ( i = 0; i < paramcount; i++ )
            {
                state = arrEquiped[ i ] ? 2 : 0;
                equipnames[ i ] = GetDescText( state, false, UEDataUtil.GetItemName( pSuitConfig.equip_parts[ i ] ) );
            }
        }

        // 附加属性群
        addondescs = new String[ pSuitConfig.active_addon_id.Length ];
        // Addon i is the (i+2)-piece bonus and is shown as active when i < count−1. With 3 worn,
        // paramstart is 2, so addons 0 and 1 (the 2- and 3-piece bonuses) are active and the rest
        // are greyed.
        int paramstart = count - 1;
        for ( i = 0; i < pSuitConfig.active_addon_id.Length; i++ )
        {
            if ( 0 == pSuitConfig.active_addon_id[ i ] )
            {
                continue;
            }
            var pAddonPackConfig = null == UEGlobal.GetDataMan() ? null : UEGlobal.GetDataMan().GetData( pSuitConfig.active_addon_id[ i ], ID_SPACE.ID_SPACE_CONFIG, out DataType ) as ADDON_PACKAGE_CONFIG;
            if ( null == pAddonPackConfig || DATA_TYPE.DT_ADDON_PACKAGE_CONFIG != DataType )
            {
                continue;
            }
            int state; // 具体描述文字格式：0-禁用 2-启用
            if ( i < paramstart )
                state = 2;
            else
                state = 0;
            List<AddonProp> addons = UEPropUtil.GetAddonPropsByAddonPackID( pAddonPackConfig.id );
            String desc = null;
            if ( null != addons && addons.Count > 0 )
            {
                desc = addons[ 0 ].GetDesc();
            }
            // Only the first AddonProp of each pack supplies the text; a pack with no props passes
            // a null description.
            addondescs[ i ] = GetDescText( state, false, UEGlobal.GetString( "EQUIP_PROP_SUIT_ADDON" ), i + 2, desc );
        }
    }

    // 返回套装装备数量并计算穿戴了的装备
    // 当assumePuton为true时，根据假设将武器穿戴
    private int GetSuitCurEquipCount( bool assumePuton, out bool[] arrEquiped )
    {
        // Counts suite parts found among the host player's equipped template ids. Each match
        // zeroes that id in a working copy, so two identical parts need two worn items. With
        // assumePuton, when this item's template was not already matched, the first part equal to
        // Tid is added as worn.
        DATA_TYPE DataType;
        var pSuitConfig = UEGlobal.GetDataMan().GetData( DBEssence.id_suit_conf, ID_SPACE.ID_SPACE_CONFIG, out DataType ) as SUITE_CONFIG;
        if ( null == pSuitConfig || DATA_TYPE.DT_SUITE_CONFIG != DataType )
        {
            arrEquiped = null;
            return 0;
        }

        // 计算当前套装数
        arrEquiped = new bool[ pSuitConfig.equip_parts.Length ];
        // The worn array is allocated before this check. With no host player or no equips, the
        // caller gets an all-false array and 0, whereas a missing suite config gives null.
        var equip_id_list = null == UEGlobal.GetHostPlayer() ? null : UEGlobal.GetHostPlayer().Equips;
        if ( null == equip_id_list || equip_id_list.Length <= 0 )
        {
            return 0;
        }

        bool haveEquiped = false; // 自己是否已经装备上了
        int count = 0;
        List<uint> listTmpEquips = new List<uint>( equip_id_list );
        for ( int i = 0; i < pSuitConfig.equip_parts.Length; i++ )
        {
            if ( 0 == pSuitConfig.equip_parts[ i ] )
            {
                continue;
            }

            int index = listTmpEquips.IndexOf( pSuitConfig.equip_parts[ i ] );
            if ( -1 != index )
            {
                count++;
                arrEquiped[ i ] = true;
                // 防止有两件一样的装备，只可能取到一件
                listTmpEquips[ index ] = 0;
                // 判断是否穿戴自身
                if ( pSuitConfig.equip_parts[ i ] == Tid )
                {
                    haveEquiped = true;
                }
            }
        }

        // Example: suite parts {A, B, C} with A worn. assumePuton on item C yields 2 with C
        // flagged, while on item A it stays 1 because A was already matched.
        if ( assumePuton && !haveEquiped )
        {
            for ( int i = 0; i < pSuitConfig.equip_parts.Length; i++ )
            {
                if ( pSuitConfig.equip_parts[ i ] == Tid )
                {
                    count++;
                    arrEquiped[ i ] = true;
                    break;
                }
            }
        }
        return count;
    }

    // 根据assumePuton，假设本装备已穿上，从而可以用来比较该装备穿戴和未穿戴时的战斗力区别
    public int GetFinalFightPower( bool assumePuton )
    {
        // Sums the stored essence, refine and special-addon power with the on-demand reinforce and
        // advance parts, truncated to int; -1 when EquipProp is null. assumePuton changes only the
        // reinforce part.
        if ( null != EquipProp )
        {
            // 计算强化战斗力
            float enhanceFightPower = GetEnhanceFightPower( assumePuton );
            // 装备附加强化战斗力
            int equipAdvanceFightPower = GetEquipAdvanceFightPower();
            return (int)( EquipProp.essFightPower + EquipProp.refineFightPower + EquipProp.specAddonFightPower + enhanceFightPower + equipAdvanceFightPower );
        }

        return -1;
    }

    // 该强化战斗力并不是最终战斗力，只是强化背后的那点战斗力
    private float GetEnhanceFightPower( bool assumePuton )
    {
        // Chooses which reinforce ratio to apply. If the worn item found by template id is this
        // very instance, its own ratio is used. With assumePuton, the ratio of whatever is worn in
        // this item's target slot is used; otherwise its own. That ratio and the upgrade ratio
        // become multipliers for CalEnhanceFightPower.
        if ( null == DBEssence )
        {
            return 0f;
        }
        // Without the host equipment pack the reinforce part is 0.
        var packequip = ( null == UEGlobal.GetHostPackSet() ? null : UEGlobal.GetHostPackSet().GetPack( IVTR_TYPE.IVTR_EQUIPMENT ) );
        if ( null == packequip )
        {
            return 0f;
        }

        float enhanceRatio = 0f;
        // FindItem searches by template id, so another instance with the same tid in the pack does
        // not count as this one.
        var find = packequip.FindItem( Tid );
        UEIvtrItem containerItem = null;
        if ( find >= 0 )
        {
            containerItem = packequip.GetItem( find );
        }

        if ( null != containerItem && containerItem == this
            && null != EquipProp )
        {
            // 如果自身已经存在了
            enhanceRatio = EquipProp.reinforceRatioChanged;
        }
        else if ( assumePuton ) //如果假设本身已经穿上
        {
            // 取对应装备槽中已穿装备的强化系数
            UEIvtrEquip weiczi = packequip.GetItem( (int)GetEquipSlot() ) as UEIvtrEquip;
            // With nothing worn in that slot the ratio stays 0, so only the upgrade part
            // contributes.
            if ( null != weiczi && null != weiczi.EquipProp )
            {
                enhanceRatio = weiczi.EquipProp.reinforceRatioChanged;
            }
        }
        else
        {
            // 假设不穿，使用自身的强化系数
            enhanceRatio = EquipProp.reinforceRatioChanged;
        }


        float upgradeRatio = GetUpgradeRatio( DynaData.upgrade_level );
        return CalEnhanceFightPower( enhanceRatio + 1f, upgradeRatio + 1f );
    }

    /// <summary>
    /// Returns ids of the addon packs active for the current or assumed worn count, using the same
    /// i &lt; count−1 rule as the description; a count of 0 or 1 returns an empty list.
    /// </summary>
    private List<uint> GetSuitAddonPacks( bool assumePuton )
    {
        List<uint> retList = new List<uint>();
        bool[] arrEquiped;
        int count = GetSuitCurEquipCount( assumePuton, out arrEquiped );
        DATA_TYPE DataType;
        var pSuitConfig = UEGlobal.GetDataMan().GetData( DBEssence.id_suit_conf, ID_SPACE.ID_SPACE_CONFIG, out DataType ) as SUITE_CONFIG;
        if ( null == pSuitConfig || DATA_TYPE.DT_SUITE_CONFIG != DataType )
        {
            return retList;
        }

        if ( count > 0 )
        {
            int paramcount = count - 1; // 减一是因为count用来索引数组
            for ( int i = 0; i < pSuitConfig.active_addon_id.Length; i++ )
            {
                if ( 0 == pSuitConfig.active_addon_id[ i ] )
                {
                    continue;
                }

                var pAddonPackConfig = UEGlobal.GetDataMan().GetData( pSuitConfig.active_addon_id[ i ], ID_SPACE.ID_SPACE_CONFIG, out DataType ) as ADDON_PACKAGE_CONFIG;
                if ( null == pAddonPackConfig || DATA_TYPE.DT_ADDON_PACKAGE_CONFIG != DataType )
                {
                    continue;
                }
                // Pack i activates at i+2 pieces, so 4 worn enables indices 0 to 2.
                if ( i < paramcount )
                {
                    retList.Add( pAddonPackConfig.id );
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// Expands each active pack into its AddonProp entries, which GetAllPropDic merges.
    /// </summary>
    private List<AddonProp> GetSuitAddonProps( bool assumePuton )
    {
        List<AddonProp> retList = new List<AddonProp>();
        List<uint> addonPacks = GetSuitAddonPacks( assumePuton );

        for ( int i = 0; i < addonPacks.Count; i++ )
        {
            if ( 0 == addonPacks[ i ] )
            {
                continue;
            }

            DATA_TYPE DataType;
            var pAddonPackConfig = UEGlobal.GetDataMan().GetData( addonPacks[ i ], ID_SPACE.ID_SPACE_CONFIG, out DataType ) as ADDON_PACKAGE_CONFIG;
            if ( null == pAddonPackConfig || DATA_TYPE.DT_ADDON_PACKAGE_CONFIG != DataType )
            {
                continue;
            }
            retList.AddRange( UEPropUtil.GetAddonPropsByAddonPackID( pAddonPackConfig.id ) );
        }

        return retList;
    }

    /// <summary>
    /// Sums fight_power of the active packs, ignoring non-positive values.
    /// </summary>
    private int GetSuitFightPower( bool assumePuton )
    {
        int suitFightPower = 0;
        List<uint> addonPacks = GetSuitAddonPacks( assumePuton );

        for ( int i = 0; i < addonPacks.Count; i++ )
        {
            if ( 0 == addonPacks[ i ] )
            {
                continue;
            }

            DATA_TYPE DataType;
            var pAddonPackConfig = UEGlobal.GetDataMan().GetData( addonPacks[ i ], ID_SPACE.ID_SPACE_CONFIG, out DataType ) as ADDON_PACKAGE_CONFIG;
            if ( null == pAddonPackConfig || DATA_TYPE.DT_ADDON_PACKAGE_CONFIG != DataType )
            {
                continue;
            }
            if ( pAddonPackConfig.fight_power > 0 )
            {
                suitFightPower += pAddonPackConfig.fight_power;
            }
        }

        return suitFightPower;
    }

    // 返回Desc内容
    // 如：<[2] 全职业>或<[5] 职业127,127,127>，其中[2]和[5]为改变颜色后的内容
    public string GetProfReqDesc()
    {
        // 如果是支持全部职业直接返回
        bool isProfAll = true;
        // Bits 1 to 6 of ProfReq are the professions checked, and bit 0 is ignored. All six set
        // returns the ALL_PROF text.
        for ( int i = 1; i < 7; ++i )
        {
            if ( 0 == ( ( 1 << i ) & ProfReq ) )
            {
                isProfAll = false;
                break;
            }
        }
        if ( true == isProfAll )
        {
            return UEGlobal.GetString( "ALL_PROF" );
        }

        string profString = String.Empty;
        int profColor; // 参考UEUtility中GetColorStr的参数
        // Requires a host player. The color code is 2 when the host's profession bit is set and 6
        // otherwise.
        int my = UEGlobal.GetHostPlayer().Profession;
        if ( 0 != ( ( 1 << my ) & ProfReq ) )
        {
            profColor = 2;
        }
        else
        {
            profColor = 6;
        }
        // ProfReq with bits 1 and 3 set gives the names of professions 1 and 3 joined by a comma,
        // with the trailing comma trimmed.
        for ( int i = 1; i < 7; ++i )
        {
            if ( 0 != ( ( 1 << i ) & ProfReq ) )
            {
                profString += UEPlayerUtil.GetProfessionName( i );
                profString += ",";
            }
        }
        profString = profString.TrimEnd( ',' );


        return UEUtility.GetColorStr( profColor ) + profString;
    }

    /// <summary>
    /// 计算装备属性
    /// </summary>
    private void CalEquipProp()
    {
        // Needs the essence, EquipProp and DynaData, otherwise returns without changes. It fills
        // base stats, then reinforce ratio and cost fields, then the gem type mask and essence
        // fight power, then refine and special-addon fight power. Later steps read the reinforceLv
        // set in between.
        if ( null == DBEssence )
            return;
        if ( null == EquipProp )
            return;
        if ( null == DynaData )
            return;

        // Accumulates fight power from the random base-stat bonuses, weighted per stat; the total
        // ends up in essFightPower.
        float finalGemFightPower = 0;

        if ( null != RandomConfig )
        {
            //计算基础属性
            int newMin = (int)( RandomConfig.dmg_var_point[ 5 ] * DynaData.prop_ratio.dmg );
            // The bonus from dmg_var_point[5] lifts both min and max and is weighted 5. Point 8
            // with ratio 0.5 gives 4, so 10–20 becomes 14–24 and adds 20 power.
            EquipProp.damageMin = DBEssence.min_dmg + newMin;
            EquipProp.damageMax = DBEssence.max_dmg + newMin;
            finalGemFightPower += newMin * 5;
            int newMax = (int)( RandomConfig.dmg_max_point[ 5 ] * DynaData.prop_ratio.dmg_var );
            EquipProp.damageMax += newMax;
            // The max-only bonus is weighted 2.5; a bonus of 3 adds 7.5, which stays fractional
            // until the final truncation.
            finalGemFightPower += newMax * 5 / 2f;
            EquipProp.damageAvg = (int)( EquipProp.damageMin + EquipProp.damageMax ) / 2;
            // Weights for the remaining stats: defence 15 each, HP 0.3, hit and dodge 12.5. Each
            // bonus is truncated to int before weighting.
            int newDefence = (int)( RandomConfig.def_point[ 5 ] * DynaData.prop_ratio.def );
            EquipProp.defence = DBEssence.defence + newDefence;
            finalGemFightPower += newDefence * 15;
            int newHp = (int)( RandomConfig.hp_point[ 5 ] * DynaData.prop_ratio.max_hp );
            EquipProp.hpAdded = DBEssence.hp + newHp;
            finalGemFightPower += newHp * 0.3f;
            int newHit = (int)( RandomConfig.hit_point[ 3 ] * DynaData.prop_ratio.attack );
            EquipProp.hit = DBEssence.hit + newHit;
            finalGemFightPower += newHit * 12.5f;
            int newDodge = (int)( RandomConfig.jouk_point[ 3 ] * DynaData.prop_ratio.armor );
            EquipProp.dodge = DBEssence.dodge + newDodge;
            finalGemFightPower += newDodge * 12.5f;
        }
        else
        {
            // Without a random config, EquipProp is replaced by a fresh instance holding the flat
            // essence stats. Only this branch copies mp; the random branch leaves mpAdded as it
            // was.
            EquipProp = new ENHANCE_PROPERTY();

            EquipProp.damageMin = DBEssence.min_dmg;
            EquipProp.damageMax = DBEssence.max_dmg;
            EquipProp.damageAvg = (int)( EquipProp.damageMin + EquipProp.damageMax ) / 2;
            EquipProp.defence = DBEssence.defence;
            EquipProp.hpAdded = DBEssence.hp;
            EquipProp.mpAdded = DBEssence.mp;
            EquipProp.hit = DBEssence.hit;
            EquipProp.dodge = DBEssence.dodge;
        }

        // reinforceLv is copied from DynaData on every recalculation and drives the ratio lookup
        // below.
        EquipProp.reinforceLv = DynaData.enhance_level;

        // Reinforce ratios are set only when the essence has an enhance table id; otherwise the
        // ratio fields keep their previous values.
        if ( 0 != DBEssence.ext_ID )
        {
            //默认强化
            bool bTransform = false;
            float transformRatio = 0f;
            UEIvtrEquipAdvance equipAdvance = DynaData.equip_advance;
            // The advance multiplier applies only above advance level 1. transformRatio is 1 plus
            // the advance reinforce ratio, so 0.2 gives 1.2.
            if ( null != equipAdvance && equipAdvance.CanEquipAdvance() &&
                equipAdvance.GetCurrentEquipAdvanceLevel() > 1 )
            {
                bTransform = true;
                transformRatio = 1 + equipAdvance.GetCurrentEquipReinforceRatio();
            }

            DATA_TYPE DataType;
            var pEnhanceRatioCfg = (ENHANCE_ADDON_CONFIG)UEGlobal.GetDataMan().GetData( DBEssence.ext_ID, ID_SPACE.ID_SPACE_CONFIG, out DataType );
            if ( null != pEnhanceRatioCfg && DATA_TYPE.DT_ENHANCE_ADDON_CONFIG == DataType )
            {
                // Cost data comes from a separate config found by id_enhance_data_conf and is read
                // only in the below-cap branch.
                var ps_enhance_cfg = (ENHANCE_RATIO_CONFIG)UEGlobal.GetDataMan().GetData( DBEssence.id_enhance_data_conf, ID_SPACE.ID_SPACE_CONFIG, out DataType );

                //强化上限
                if ( EquipProp.reinforceLv > ( pEnhanceRatioCfg.ratio_addon.Length - 1 ) )
                {
                    // Past the last index, the ratio stays at the last entry and the next-level
                    // ratios and costs are zeroed. A 40-entry table at level 45 reads entry 39.
                    int limit = pEnhanceRatioCfg.ratio_addon.Length - 1;
                    EquipProp.reinforceRatio = pEnhanceRatioCfg.ratio_addon[ limit ];
                    EquipProp.nextReinforceRatio = 0;
                    EquipProp.reinforceNeedTid = 0;
                    EquipProp.reinforceNeedCount = 0;
                    EquipProp.reinforceNeedMoney = 0;
                    EquipProp.reinforceSucRatio = 0;

                    if ( bTransform )
                    {
                        EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio * transformRatio;
                        EquipProp.nextRefinforceRatioChanged = 0;
                    }
                    else
                    {
                        EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio;
                        EquipProp.nextRefinforceRatioChanged = 0;
                    }
                }
                else
                {
                    if ( EquipProp.reinforceLv > 0 )
                    {
                        // At level n the current ratio is entry n−1 and the next is entry n; level
                        // 40 with 41 entries reads entries 39 and 40.
                        EquipProp.reinforceRatio = pEnhanceRatioCfg.ratio_addon[ EquipProp.reinforceLv - 1 ];
                        EquipProp.nextReinforceRatio = pEnhanceRatioCfg.ratio_addon[ EquipProp.reinforceLv ];

                        if ( bTransform )
                        {
                            EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio * transformRatio;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio * transformRatio;
                        }
                        else
                        {
                            EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio;
                        }
                    }
                    else
                    {
                        // Level 0 has no current ratio, and the next ratio is entry 0.
                        EquipProp.reinforceRatio = 0;
                        EquipProp.nextReinforceRatio = pEnhanceRatioCfg.ratio_addon[ 0 ];

                        if ( bTransform )
                        {
                            EquipProp.reinforceRatioChanged = 0;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio * transformRatio;
                        }
                        else
                        {
                            EquipProp.reinforceRatioChanged = 0;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio;
                        }
                    }
                    if ( ps_enhance_cfg != null )
                    {
                        // Cost and success-rate fields use the data_conf entry at the current
                        // level.
                        EquipProp.reinforceNeedTid = ps_enhance_cfg.data_conf[ EquipProp.reinforceLv ].enhance_item_id1;
                        EquipProp.reinforceNeedCount = ps_enhance_cfg.data_conf[ EquipProp.reinforceLv ].enhance_item_num;
                        EquipProp.reinforceNeedMoney = ps_enhance_cfg.data_conf[ EquipProp.reinforceLv ].enhance_item_money;
                        EquipProp.reinforceSucRatio = ps_enhance_cfg.data_conf[ EquipProp.reinforceLv ].enhance_ratio_by_level;
                    }
                }
            }
        }


        #region 镶嵌宝石
        GEM_ESSENCE psGemInfo = null;
        // The mask is rebuilt from scratch. Each inlaid gem whose essence resolves sets bit
        // gem_type, so gems of types 2 and 5 give 36.
        GemTypeMask = 0;
        if ( null != DynaData.inlay_id )
        {
            for ( int i = 0; i < DynaData.inlay_id.Length; i++ )
            {
                if ( 0 != DynaData.inlay_id[ i ] )
                {
                    DATA_TYPE DataType;
                    psGemInfo = UEGlobal.GetDataMan().GetData( DynaData.inlay_id[ i ], ID_SPACE.ID_SPACE_ESSENCE, out DataType ) as GEM_ESSENCE;
                    if ( null != psGemInfo && DATA_TYPE.DT_GEM_ESSENCE == DataType )
                    {
                        GemTypeMask |= ( 1 << psGemInfo.gem_type );
                    }
                }
            }
        }
        // Stored as essence fight_power plus the truncated random-bonus power; 500 plus 27.5
        // stores 527.
        EquipProp.essFightPower = DBEssence.fight_power + (int)finalGemFightPower; //装备基础属性战斗力
        #endregion

        #region 洗练属性
        if ( null != DynaData.refine_addon )
        {
            int refineNum = DynaData.refine_addon.Length;
            REFINE_ADDON_CONFIG psRefineCfg = null;
            // Reset only when refine_addon exists; a null array leaves the previous value.
            EquipProp.refineFightPower = 0; //装备洗练属性战斗力
            for ( int i = 0; i < refineNum; i++ )
            {
                if ( null == DynaData.refine_addon[ i ] || 0 == DynaData.refine_addon[ i ].id )
                {
                    continue;
                }

                // Negative ids are logged and skipped, and zero marks an empty slot.
                if ( DynaData.refine_addon[ i ].id < 0 )
                {
                    UELogMan.LogError( Tid + ", DynaData.refine_addon[i].id == " + DynaData.refine_addon[ i ].id, LoggerFile.LF_DEFAULT );
                    continue;
                }
                DATA_TYPE DataType;
                psRefineCfg = UEGlobal.GetDataMan().GetData( (uint)DynaData.refine_addon[ i ].id, ID_SPACE.ID_SPACE_CONFIG, out DataType ) as REFINE_ADDON_CONFIG;
                if ( null != psRefineCfg && DATA_TYPE.DT_REFINE_ADDON_CONFIG == DataType )
                {
                    //当高级上限为0时，用普通上限
                    float lim = 1f;
                    // add is the merge-strengthen multiplier. lim is the config's high cap, or 1
                    // when high is 0.
                    float add = 1f + GetEquipMergeStrengthenFactor();

                    DATA_TYPE DataType2;
                    var psRefine = UEGlobal.GetDataMan().GetData( (uint)DynaData.refine_addon[ i ].id, ID_SPACE.ID_SPACE_CONFIG, out DataType2 ) as REFINE_ADDON_CONFIG;
                    if ( null != psRefine && DATA_TYPE.DT_REFINE_ADDON_CONFIG == DataType2 )
                    {
                        if ( 0 != psRefine.high )
                        {
                            lim = psRefine.high;
                        }
                    }

                    if ( lim >= 1 )
                    {
                        int tp1 = UEPropUtil.GetRefineAddonFightPower( psRefineCfg, 1, psRefineCfg.combat, this );
                        // When lim ≥ 1 the scaled value is truncated first: (int)(ratio×lim×add) ×
                        // tp1×add/(lim×add). Ratio 0.5, lim 10, add 1 and tp1 40 give 5 × 4 = 20.
                        EquipProp.refineFightPower += (int)( ( (int)( DynaData.refine_addon[ i ].ratio * ( lim * add ) ) ) * ( tp1 * add / ( lim * add ) ) );
                    }
                    else
                    {
                        // For caps below 1 the power is ratio × tp1 × add, with no intermediate
                        // truncation.
                        EquipProp.refineFightPower += (int)( DynaData.refine_addon[ i ].ratio * UEPropUtil.GetRefineAddonFightPower( psRefineCfg, 1, psRefineCfg.combat, this ) * add );
                    }
                }
            }
        }
        #endregion

        #region 附加属性
        // Group 0 leaves specAddonFightPower untouched and negative groups are logged. Positive
        // groups take the pack's fight power.
        if ( DynaData.spec_addon_group != 0 )
        {
            if ( DynaData.spec_addon_group < 0 )
            {
                UELogMan.LogError( Tid + ", DynaData.spec_addon_group == " + DynaData.spec_addon_group, LoggerFile.LF_DEFAULT );
            }
            else
            {
                EquipProp.specAddonFightPower = UEPropUtil.GetFightPowerByAddonPackID( (uint)DynaData.spec_addon_group );
            }
        }
        #endregion
    }

    #region 装备属性描述
    /// <summary>
    /// One string per addon from GetAddon, in the same order.
    /// </summary>
    public List<string> GetAddonDesc( bool haveGemSlot = false, bool recast = false )
    {
        List<string> desc = new List<string>();//多行显示
        List<AddonProp> list = GetAddon( haveGemSlot, recast );
        for ( int i = 0; i < list.Count; i++ )
        {
            desc.Add( list[ i ].GetDesc() );
        }
        return desc;
    }

    /// <summary>
    /// Special addons come first, then refine addons. Entries of type 64 are dropped unless
    /// haveGemSlot is true, and null entries are always dropped.
    /// </summary>
    public List<AddonProp> GetAddon( bool haveGemSlot = false, bool recast = false )
    {
        List<AddonProp> retAddonList = new List<AddonProp>();
        List<AddonProp> specProps = GetSpecAddonProps( recast );
        for ( int i = 0; i < specProps.Count; i++ )
        {
            if ( specProps[ i ] == null || ( specProps[ i ].type == 64u && !haveGemSlot ) )
                continue;
            retAddonList.Add( specProps[ i ] );
        }
        specProps = GetRefineAddonProps( recast );
        for ( int i = 0; i < specProps.Count; i++ )
        {
            if ( specProps[ i ] == null || ( specProps[ i ].type == 64u && !haveGemSlot ) )
                continue;
            retAddonList.Add( specProps[ i ] );
        }
        return retAddonList;
    }

    //获取目标装备的强化等级
    public int GetReinforceLevelAfterEquip()
    {
        // Reinforce level of the equip that UIUtility.GetDestEquip returns for this item, or 0
        // when there is none.
        UEIvtrEquip dstEquip = UIUtility.GetDestEquip( this );
        return null != dstEquip && null != dstEquip.EquipProp ? dstEquip.EquipProp.reinforceLv : 0;
    }

    /// <summary>
    /// Builds comparison props for the base stats that are present, with values from
    /// GetCompareAttribute so reinforce and upgrade are included. Weapons contribute min and max
    /// under codes 5 and 7; other equips give the average under code 5. Defence, HP, hit and dodge
    /// use codes 17, 1, 9 and 11.
    /// </summary>
    public List<AddonProp> GetCompareBaseProps()
    {
        List<AddonProp> ret = new List<AddonProp>();
        UEIvtrEquip pDestEquip = UIUtility.GetDestEquip( this );

        if ( EquipProp.IsHasAtk() )
        {
            if ( IsWeapon() )
            {
                AddonProp addoen = new AddonProp();

                addoen.type = 5u;
                addoen.isInt = true;
                addoen.intValue = GetCompareAttribute( EquipProp.damageMin );
                ret.Add( addoen );

                addoen = new AddonProp();
                addoen.type = 7u;
                addoen.isInt = true;
                addoen.intValue = GetCompareAttribute( EquipProp.damageMax );
                ret.Add( addoen );
            }
            else
            {
                AddonProp addoen = new AddonProp();

                addoen.type = 5u;
                addoen.isInt = true;
                addoen.intValue = GetCompareAttribute( EquipProp.damageAvg );

                ret.Add( addoen );
            }

        }

        if ( EquipProp.IsHasDef() )
        {
            AddonProp addoen = new AddonProp();

            addoen.type = 17u;
            addoen.isInt = true;
            addoen.intValue = GetCompareAttribute( EquipProp.defence );

            ret.Add( addoen );
        }

        if ( EquipProp.IsHasHpAdded() )
        {
            AddonProp addoen = new AddonProp();

            addoen.type = 1u;
            addoen.isInt = true;
            addoen.intValue = GetCompareAttribute( EquipProp.hpAdded );

            ret.Add( addoen );
        }

        if ( EquipProp.IsHasHit() )
        {
            AddonProp addoen = new AddonProp();

            addoen.type = 9u;
            addoen.isInt = true;
            addoen.intValue = GetCompareAttribute( EquipProp.hit );

            ret.Add( addoen );
        }

        if ( EquipProp.IsHasDodge() )
        {
            AddonProp addoen = new AddonProp();

            addoen.type = 11u;
            addoen.isInt = true;
            addoen.intValue = GetCompareAttribute( EquipProp.dodge );

            ret.Add( addoen );
        }

        return ret;
    }

    public int GetAddonPropsNum()
    {
        if ( null != DBEssence )
        {
            // At least 1, even when the essence lists zero addons; also 1 when the essence is
            // missing.
            return System.Math.Max( DBEssence.addon_num, 1 );
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// True when the refine config for id has prop_type 64, the same code that GetAddon filters and
    /// HaveGemSlotProp searches for.
    /// </summary>
    private bool isGEMType( uint id )
    {
        DATA_TYPE DataType;
        var pRefine = UEGlobal.GetDataMan().GetData( id, ID_SPACE.ID_SPACE_CONFIG, out DataType ) as REFINE_ADDON_CONFIG;
        if ( null != pRefine && DATA_TYPE.DT_REFINE_ADDON_CONFIG == DataType )
        {
            if ( pRefine.prop_type == 64u )
                return true;
        }
        return false;
    }

    // 判断一条被锁定了的洗练属性
    public int GetHavePolish()
    {
        // Returns the first refine slot whose bit in flags is set, that holds a positive id and
        // whose config is not type 64; -1 if there is none. flags 4 checks only slot 2.
        for ( int i = 0; i < DynaData.refine_addon.Length; i++ )
        {
            if ( 0 != ( DynaData.flags & ( 1 << i ) ) &&
                DynaData.refine_addon[ i ].id > 0 && !isGEMType( (uint)DynaData.refine_addon[ i ].id ) )// 如果id>0证明填了道具
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds display props from the live or the recast refine array. Value = high × ratio × (1 +
    /// merge factor), stored as an integer when the config's diff is 0 and as a float otherwise.
    /// High 200, ratio 0.25 and factor 0 give 50.
    /// </summary>
    public List<AddonProp> GetRefineAddonProps( bool isReCast = false )
    {
        List<AddonProp> ret = new List<AddonProp>();
        UEIvtrEquipDynaData.RefineAddOn[] refines;
        if ( !isReCast )
        {
            refines = DynaData.refine_addon;
        }
        else
        {
            refines = DynaData.recast_refine_addon;
        }

        if ( null == refines )
        {
            return ret;
        }

        int refineNum = refines.Length;
        REFINE_ADDON_CONFIG psRefineCfg = null;
        for ( int i = 0; i < refineNum; i++ )
        {
            if ( null == refines[ i ] || 0 == refines[ i ].id )
            {
                continue;
            }

            // A negative id is logged and ends the scan, so later slots are not listed.
            if ( refines[ i ].id < 0 )
            {
                UELogMan.LogError( Tid + ", refine_addon[i].id == " + refines[ i ].id, LoggerFile.LF_DEFAULT );
                break;
            }
            DATA_TYPE DataType;
            psRefineCfg = UEGlobal.GetDataMan().GetData( (uint)refines[ i ].id, ID_SPACE.ID_SPACE_CONFIG, out DataType ) as REFINE_ADDON_CONFIG;
            if ( null != psRefineCfg && DATA_TYPE.DT_REFINE_ADDON_CONFIG == DataType )
            {
                AddonProp attr = new AddonProp();
                attr.refineAddonConf = psRefineCfg;
                attr.type = psRefineCfg.prop_type;
                attr.isInt = ( psRefineCfg.diff == 0 );
                attr.ratio = refines[ i ].ratio;
                if ( 0 == psRefineCfg.diff )
                {
                    //属性值 = 配置上限 * 随机比例 * (1 + 合成强化系数)
                    float int_refine = psRefineCfg.high * refines[ i ].ratio * ( 1 + GetEquipMergeStrengthenFactor() );
                    attr.intValue = BelraVex.UEMathUtil.FloatToInt( int_refine, 0.001f );
                }
                else
                {
                    attr.floatValue = psRefineCfg.high * refines[ i ].ratio * ( 1 + GetEquipMergeStrengthenFactor() );
                }
                ret.Add( attr );
            }
        }
        return ret;
    }

    //获取装备特别属性列表(特殊附加属性，以及附加属性)
    public List<AddonProp> GetSpecAddonProps( bool recast = false )
    {
        //只能有一组特殊属性
        if ( recast )
        {
            // Recast mode reads the recast group instead. Either group id is cast to uint and
            // resolved as one addon pack.
            return UEPropUtil.GetAddonPropsByAddonPackID( (uint)DynaData.recast_spec_addon_group );
        }
        return UEPropUtil.GetAddonPropsByAddonPackID( (uint)DynaData.spec_addon_group );
    }

    /// <summary>
    /// Gathers the distinct refine addon configs across all storages of this equip; null when there
    /// are no storages. Storages with a non-positive num, null packages or a num larger than the
    /// package array are skipped.
    /// </summary>
    public List<REFINE_ADDON_CONFIG> GetEquipAllBaseRefineAddonConfigs()
    {
        List<REFINE_STORAGE_CONFIG> storageList = GetEquipRefineStorage();
        if ( null == storageList || storageList.Count <= 0 )
        {
            return null;
        }
        List<REFINE_ADDON_CONFIG> configList = new List<REFINE_ADDON_CONFIG>();
        List<int> haveAddIdList = new List<int>();

        for ( int i = 0; i < storageList.Count; i++ )
        {
            if ( null == storageList[ i ] || 0 >= storageList[ i ].num || null == storageList[ i ].packages || storageList[ i ].num > storageList[ i ].packages.Length )
            {
                continue;
            }

            for ( int j = 0; j < storageList[ i ].num; j++ )
            {
                int id = storageList[ i ].packages[ j ].id_tmpl;
                // Ids are remembered even when the lookup fails, so each id is resolved at most
                // once.
                if ( id <= 0 || haveAddIdList.Contains( id ) )
                {
                    continue;
                }
                DATA_TYPE DataType;
                REFINE_ADDON_CONFIG pAddon = null;
                pAddon = UEGlobal.GetDataMan().GetData( (uint)id, ID_SPACE.ID_SPACE_CONFIG, out DataType ) as REFINE_ADDON_CONFIG;
                haveAddIdList.Add( id );
                if ( null != pAddon )
                {
                    configList.Add( pAddon );
                }
            }
        }
        return configList;
    }

    //装备所有洗练属性库
    private List<REFINE_STORAGE_CONFIG> GetEquipRefineStorage()
    {
        // Resolves each distinct non-zero storage id in order, spotting repeats by scanning
        // earlier entries. Returns null rather than an empty list when nothing resolves.
        if ( null == DBEssence || null == DBEssence.id_prop_storage )
        {
            return null;
        }
        List<REFINE_STORAGE_CONFIG> storage = new List<REFINE_STORAGE_CONFIG>();
        for ( int i = 0; i < DBEssence.id_prop_storage.Length; i++ )
        {
            REFINE_STORAGE_CONFIG pEqRefineConfig = null;
            if ( 0 != DBEssence.id_prop_storage[ i ] )
            {
                bool find = false;
                for ( int j = 0; j < i; j++ )
                {
                    if ( DBEssence.id_prop_storage[ j ] == DBEssence.id_prop_storage[ i ] )
                    {
                        find = true;
                        break;
                    }
                }

                if ( !find )
                {
                    DATA_TYPE DataType;
                    pEqRefineConfig = UEGlobal.GetDataMan().GetData( DBEssence.id_prop_storage[ i ], ID_SPACE.ID_SPACE_CONFIG, out DataType ) as REFINE_STORAGE_CONFIG;
                    if ( null != pEqRefineConfig )
                    {
                        storage.Add( pEqRefineConfig );
                    }
                }
            }
        }
        if ( storage.Count > 0 )
        {
            return storage;
        }
        return null;
    }

    /// <summary>
    /// Merges base, refine, special and suite props by type, in that order. The first prop of a
    /// type is stored as given, and later ones of that type are folded into that stored object
    /// through AddonProp.Add.
    /// </summary>
    public Dictionary<uint, AddonProp> GetAllPropDic( bool assumePuton )
    {
        Dictionary<uint, AddonProp> ret = new Dictionary<uint, AddonProp>();
        //基础属性
        List<AddonProp> pBasePros = GetCompareBaseProps();
        // 洗练附加属性
        List<AddonProp> pRefinePros = GetRefineAddonProps();
        //附加属性
        List<AddonProp> pAddonPros = GetSpecAddonProps();
        // 套装附加属性
        List<AddonProp> pSuitAddonProps = GetSuitAddonProps( assumePuton );

        //整合
        for ( int i = 0; i < pBasePros.Count; i++ )
        {
            AddonProp pNewAddonProp;
            if ( ret.TryGetValue( pBasePros[ i ].type, out pNewAddonProp ) )
            {
                pNewAddonProp.Add( pBasePros[ i ] );
            }
            else
            {
                ret.Add( pBasePros[ i ].type, pBasePros[ i ] );
            }
        }
        for ( int i = 0; i < pRefinePros.Count; i++ )
        {
            AddonProp pNewAddonProp;
            if ( ret.TryGetValue( pRefinePros[ i ].type, out pNewAddonProp ) )
            {
                pNewAddonProp.Add( pRefinePros[ i ] );
            }
            else
            {
                ret.Add( pRefinePros[ i ].type, pRefinePros[ i ] );
            }
        }
        for ( int i = 0; i < pAddonPros.Count; i++ )
        {
            AddonProp pNewAddonProp;
            if ( ret.TryGetValue( pAddonPros[ i ].type, out pNewAddonProp ) )
            {
                pNewAddonProp.Add( pAddonPros[ i ] );
            }
            else
            {
                ret.Add( pAddonPros[ i ].type, pAddonPros[ i ] );
            }
        }

        for ( int i = 0; i < pSuitAddonProps.Count; i++ )
        {
            AddonProp pNewAddonProp;
            if ( ret.TryGetValue( pSuitAddonProps[ i ].type, out pNewAddonProp ) )
            {
                pNewAddonProp.Add( pSuitAddonProps[ i ] );
            }
            else
            {
                ret.Add( pSuitAddonProps[ i ].type, pSuitAddonProps[ i ] );
            }
        }
        return ret;
    }

    /// <summary>
    /// Needs an item with the same template id in the host equip pack and a non-zero decompose
    /// config id.
    /// </summary>
    public bool CanDecompose()
    {
        if ( ClassID != IVTR_ITEMCLASS.ICID_EQUIP )
            return false;
        UEInventory pack = UEGlobal.GetHostPack( IVTR_TYPE.IVTR_EQUIP_PACK );
        if ( null == pack || pack.FindItem( Tid ) < 0 )
        {
            return false;
        }
        if ( 0 == DBEssence.decompose_conf_id )
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only when DynaData marks the recast as complete; false without DynaData.
    /// </summary>
    public bool IsReCastComplete()
    {
        return DynaData != null && DynaData.recast_flags_complete;
    }

    public UEIvtrEquipSoul GetInlayEquipSoul()
    {
        if ( null != DynaData )
            return DynaData.equip_soul;
        return null;
    }

    /// <summary>
    /// Star count of the inlaid soul, or 0 when no soul is inlaid.
    /// </summary>
    public uint GetInlaySoulStar()
    {
        if ( null == GetInlayEquipSoul() )
            return 0;
        return GetInlayEquipSoul().Star;
    }

    public bool HaveGemSlotProp()
    {
        // Refine prop type 64 marks the gem-slot addon.
        int index = GetRefineIndex( 64 );
        return index >= 0;
    }

    public UEIvtrEquipAdvance GetEquipAdvanceInfo()
    {
        // Advance data is exposed only when it reports it can advance. Otherwise the merge factor
        // and the advance power below are 0.
        if ( null != DynaData && null != DynaData.equip_advance && DynaData.equip_advance.CanEquipAdvance() )
        {
            return DynaData.equip_advance;
        }

        return null;
    }

    /// <summary>
    /// Repeats the check GetEquipAdvanceInfo already made, so this equals a non-null result from
    /// it.
    /// </summary>
    public bool CanEquipAdvance()
    {
        UEIvtrEquipAdvance equipAdvance = GetEquipAdvanceInfo();
        return equipAdvance != null && equipAdvance.CanEquipAdvance();
    }

    public float GetEquipMergeStrengthenFactor()
    {
        UEIvtrEquipAdvance equipAdvance = GetEquipAdvanceInfo();
        if ( null != equipAdvance )
            return equipAdvance.GetEquipMergeStrengthenFactor();
        return 0;
    }

    public int GetEquipAdvanceFightPower()
    {
        UEIvtrEquipAdvance equipAdvance = GetEquipAdvanceInfo();
        if ( null != equipAdvance )
            return equipAdvance.GetEquipAdvancePower();
        return 0;
    }

    /// <summary>
    /// Reads EquipProp directly, so EquipProp must exist.
    /// </summary>
    public override int GetReinforceLv()
    {
        return EquipProp.reinforceLv;
    }

    /// <summary>
    /// 计算强化作用的战斗力效果
    /// </summary>
    public int CalEnhanceFightPower( float enhanceRatio, float updateRatio )
    {
        // Both ratios arrive as multipliers (1 + ratio). Each stat's upgrade gain uses essence
        // values, Ceil(base×upgrade − base), weighted as in CalEquipProp except that min and max
        // damage share 2.5. Result = (essFightPower + truncated upgrade power) × enhanceRatio −
        // essFightPower. Example: power 100, no upgrade (all gains 0) and multiplier 1.5 give 50.
        if ( null == DBEssence )
        {
            return 0;
        }

        float finalGemFightPower = 0;

        int damageMinAdd = BelraVex.UEMathUtil.Ceil( DBEssence.min_dmg * updateRatio - DBEssence.min_dmg );
        int damageMaxAdd = BelraVex.UEMathUtil.Ceil( DBEssence.max_dmg * updateRatio - DBEssence.max_dmg );
        finalGemFightPower += ( damageMaxAdd + damageMinAdd ) * 5 / 2f;
        int defenceAdd = BelraVex.UEMathUtil.Ceil( DBEssence.defence * updateRatio - DBEssence.defence );
        finalGemFightPower += defenceAdd * 15;
        int hpAddedAdd = BelraVex.UEMathUtil.Ceil( DBEssence.hp * updateRatio - DBEssence.hp );
        finalGemFightPower += hpAddedAdd * 0.3f;
        int hitAdd = BelraVex.UEMathUtil.Ceil( DBEssence.hit * updateRatio - DBEssence.hit );
        finalGemFightPower += hitAdd * 12.5f;
        int dodgeAdd = BelraVex.UEMathUtil.Ceil( DBEssence.dodge * updateRatio - DBEssence.dodge );
        finalGemFightPower += dodgeAdd * 12.5f;

        return BelraVex.UEMathUtil.FloatToInt( ( EquipProp.essFightPower + (int)finalGemFightPower ) * enhanceRatio - EquipProp.essFightPower, 0 );
    }
    #endregion
}
