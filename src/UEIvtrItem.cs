/*
 * Base inventory item holding fields shared by every item kind. Some of these come from config
 * through InitItemCommonData; others are per-instance state such as count, bind bits and expiry.
 * CreateItem is a factory: it picks a subclass from the essence data type of a tid, sets the count
 * and passes detail bytes to the virtual SetItemInfo. The stacking methods allow a merge only for
 * matching tid, expiry and bind state, and they cap the count at PileLimit. GetDetailDataFromSev
 * throttles requests using mUpdating and mUpdateSendTime, which SetEmptyInfo resets. Many virtual
 * methods have neutral base results for subclasses to override.
 */
using System;
using System.Text;
using UnityEngine;
using BelraVex;

public class UEIvtrItem
{
    public enum ItemSpec
    {
        Money = -1,
        Cash = -2,
    }

    #region 成员变量
    /// <summary>
    /// Config path ID of the drop model; GetDropModel treats 0 as none.
    /// </summary>
    protected uint mDropModel;
    protected uint mIconFile;

    protected uint mUpdateSendTime;   // 道具信息发送更新请求时间
    protected bool mUpdating;         // 是否正在更新
    #endregion

    public UEIvtrItem(uint tid, uint expire)
    {
        ClassID      = IVTR_ITEMCLASS.ICID_INVALID;
        Tid          = tid;
        ExpireDate   = expire;
        NeedDetail   = false;
        mUpdating = false; 
        mUpdateSendTime = 0;
    }

    /// <summary>
    /// Copy constructor used by Clone. It also copies the request throttle state, so a copy of an
    /// item awaiting detail data stays throttled as well.
    /// </summary>
    public UEIvtrItem(UEIvtrItem srcitem)
    {
        // 脚本结构
        ClassID       = srcitem.ClassID;
        Tid           = srcitem.Tid;
        ExpireDate    = srcitem.ExpireDate;
        Count         = srcitem.Count;
        BindState     = srcitem.BindState;
        Name          = srcitem.Name;
        Quality       = srcitem.Quality;
        SellPrice     = srcitem.SellPrice;
        PileLimit     = srcitem.PileLimit;
        MaxHoldNum    = srcitem.MaxHoldNum;
        ProcType      = srcitem.ProcType;

        AuctionClass0 = srcitem.AuctionClass0;
        AuctionClass1 = srcitem.AuctionClass1;
        AuctionClass2 = srcitem.AuctionClass2;
        NeedDetail    = srcitem.NeedDetail;
        DetailDataReady = srcitem.DetailDataReady;
        Frozen         = srcitem.Frozen;
        ShowNewTag = srcitem.ShowNewTag;

        // 成员变量
        mDropModel = srcitem.mDropModel;
        mIconFile  = srcitem.mIconFile;
        
        mUpdateSendTime = srcitem.mUpdateSendTime;
        mUpdating       = srcitem.mUpdating;
    }

    #region 属性访问器
    public IVTR_ITEMCLASS ClassID { get; protected set; }
    public uint Tid { get; set; }
    public uint ExpireDate { get; set; }
    public int Count { get; set; }
    public uint BindState { get; set; }
    public string Name { get; set; }
    public int Quality { get; set; }
    public int SellPrice { get; set; }
    public int PileLimit { get; set; }
    public int MaxHoldNum { get; set; }
    public uint ProcType { get; set; }
    public int AuctionClass0 { get; set; }
    public int AuctionClass1 { get; set; }
    public int AuctionClass2 { get; set; }
    public bool NeedDetail { get; set; }
    public bool DetailDataReady { get; set; }
    public bool Frozen { get; set; }
    public bool ShowNewTag { get; set; }
    #endregion


    #region 方法
    public virtual UEIvtrItem Clone()
    {
        return new UEIvtrItem(this);
    }

    /// <summary>
    /// Returns null when no DataMan exists or tid is 0. Otherwise the essence data type of tid
    /// picks the subclass.
    /// </summary>
    public static UEIvtrItem CreateItem(uint tid, uint expire, int count, byte[] content = null)
    {
        DataMan mDataMan = UEGlobal.GetDataMan();
        if (mDataMan == null) return null;

        if (tid <= 0) return null;

        UEIvtrItem rtn = null;
        DATA_TYPE essence_type = mDataMan.GetDataType(tid, ID_SPACE.ID_SPACE_ESSENCE);
        
        // An invalid type is logged here and then falls to the switch default, which leaves rtn
        // null and logs a second error below.
        if (essence_type == DATA_TYPE.DT_INVALID)
        {
            UELogMan.LogError("UEGlobal.GetDataMn().GetDataType Error, tid == " + tid);
        }

        switch (essence_type)
        {
            case DATA_TYPE.DT_EQUIPMENT_ESSENCE: rtn = new UEIvtrEquip(tid, expire); break;

            // Mount transform cards, gift bags, skill matter and lucky stones, like any unlisted
            // type, create no item and yield null.
            case DATA_TYPE.DT_MOUNT_TRANS_CARD_ESSENCE:     break;
            case DATA_TYPE.DT_MOUNT_EQUIP_ESSENCE: rtn = new UEIvtrMountEquip(tid, expire);      break;
            case DATA_TYPE.DT_GIFT_BAG_ESSENCE:             break;
            case DATA_TYPE.DT_SKILLMATTER_ESSENCE:          break;
            case DATA_TYPE.DT_TASKDICE_ESSENCE: rtn = new UEIvtrItemTaskTrigger(tid, expire);        break;
            case DATA_TYPE.DT_ENHANCE_ITEM_ESSENCE: rtn = new UEIvtrEnhanceMaterial(tid, expire); break;

            case DATA_TYPE.DT_LUCKY_STONE_ESSENCE: break;

            case DATA_TYPE.DT_COMMON_MATERIAL_ESSENCE:  rtn = new UEIvtrCommonMaterial(tid, expire);  break;

            case DATA_TYPE.DT_GEM_ESSENCE:         rtn = new UEIvtrGem(tid, expire);      break;
            case DATA_TYPE.DT_EQUIPSOUL_ESSENCE: rtn = new UEIvtrEquipSoul(tid, expire); break;
            case DATA_TYPE.DT_RANDOM_ESSENCE: rtn = new UEIvtrRandomEquipSoul(tid, expire); break;
            case DATA_TYPE.DT_SERVANT_STONE_ESSENCE: rtn = new UEIvtrServantStone(tid, expire); break;
            case DATA_TYPE.DT_MILITARY_MEDAL_ESSENCE: rtn = new UEIvtrMedal(tid, expire); break;
            case DATA_TYPE.DT_EQUIP_MATERIAL_ESSENCE: rtn = new UEIvtrEquipMaterial(tid, expire); break;
            case DATA_TYPE.DT_MINION_MATERIAL_ESSENCE: rtn = new UEIvtrMinionMaterial(tid, expire); break;
            case DATA_TYPE.DT_SERVANT_EQUIP_ESSENCE: rtn = new UEIvtrServantEquip(tid, expire) ; break;
            default:
                break;
        }

        if(rtn!=null)
        {
            // Count and then detail bytes are applied only to a created item; subclass SetItemInfo
            // overrides parse the bytes.
            rtn.Count = count;

            // 如果有道具信息则填充道具信息
            if (content != null)
            {
                rtn.SetItemInfo(content);
            }

            rtn.UpdateInfoMD5();
        }
        else
        {
            UELogMan.LogError("CreateItem Error, DataType == " + essence_type);
        }

        return rtn;
    }


    public virtual bool SetItemInfo(byte[] info)
    {
        // The base version only records whether any bytes arrived. Overrides call it first and
        // read DetailDataReady to decide whether to parse.
        DetailDataReady = (info != null && info.Length > 0);
        return false;
    }

    public virtual bool SetEmptyInfo()
    {
        // Clears both flags so GetDetailDataFromSev stops sending requests for this item.
        NeedDetail = false;
        mUpdating = false;
        return true;
    }

    // 向服务器获取道具的动态信息
    public void GetDetailDataFromSev(IVTR_TYPE ivtr, int slot)
    {
        if (!NeedDetail) return;
        // Throttle: while a request is pending, a new one goes out only after 5000 ms. E.g. if a
        // request was sent at 10000, a call at 12000 returns and a call at 15000 resends.
        if (mUpdating && UETimeUtil.GetMilliSecond() < mUpdateSendTime + 5000) return;

        mUpdateSendTime = UETimeUtil.GetMilliSecond();
        mUpdating = true;

        UEC2SCmd.CmdGetItemInfo(ivtr, slot);
    }

    // 当无法获取到物品的动态信息时，执行该方法
    public void GetDetailDataFromLocal()
    {
        SetEmptyInfo();
    }

    // 帧刷新
    public virtual void Tick()
    {
    }

    // 使用道具
    public virtual bool Use(IVTR_TYPE ivtr, int slot)
    {
        return false;
    }

    // 取消使用道具
    public virtual void CancelUse()
    {
    }
    // 检查道具是否可用, 检查冷却时间，检查是否有足够的使用次数
    public virtual int CheckCanUse(IVTR_TYPE ivtr, int slot)
    {
        return -1;
    }

    // 检查使用条件
    public virtual int CheckUseCondition()
    {
        return 0;
    }
    
    // new 检查道具是否能够使用
    public virtual bool CanUse(IVTR_TYPE ivtr, int slot, bool notifyerr=true)
    {
        return true;
    }

    // 是否排在当前物品的前面
    public virtual bool SortCompareItem(UEIvtrItem item)
    {
        if (item == null) return false;

        // Strict ordering: ClassID ascending, then Tid ascending, then Count descending; fully
        // equal items return false.
        if (ClassID < item.ClassID) return true; else if (ClassID > item.ClassID) return false;
        if (Tid     < item.Tid)     return true; else if (Tid     > item.Tid)     return false;
        if (Count   > item.Count)      return true; else if (Count   < item.Count)      return false;
        return false;
    }

    // 获取名字颜色
    public Color32 GetNameColor()
    {
        return UEUtility.GetQualityColor32(Quality);
    }
    
    // 获取名字颜色
    public string GetNameColorStr()
    {
        return UEUtility.GetQualityColorStr(Quality); 
    }

    // 改变道具数量
    public int AddCount(int amount)
    {
        int count = Count + amount;
        // The sum is passed to UEMathUtil.Clamp with bounds 0 and PileLimit before it is stored
        // and returned.
        UEMathUtil.Clamp(ref count, 0, PileLimit);
        Count = count;
        return Count;
    }
    
    // 获得道具Icon
    public virtual string GetIconName()
    {
        return UIUtility.GetIconName(mIconFile);
    }

    // 获得道具掉落模型资源
    public virtual string GetDropModel()
    {
        if (mDropModel > 0)
        {
            return UEGlobal.GetDataMan().GetPathByID(mDropModel);
        }
        return null;
    }


    // 是否绑定
    public bool IsBind()
    {
        // Bit 0x01 of BindState marks a bound item.
        return (BindState & 0x01) != 0;
    }

    // 是否拾取绑定
    public bool IsPickBind()
    {
        return (BindState & 0x04) != 0;
    }

    // 设置绑定状态
    public void SetBind(bool bind)
    {
        if (bind)
        {
            BindState |= 0x01;
        }
        else
        {
            // The mask clears only bit 0x01, leaving pick-bind (0x04) and all other bits intact.
            BindState &= 0xfffffffe;
        }
    }

    // 是否可以被邮件
    public bool CanBeMailed()
    {
        // ProcType bit 1 forbids mailing, and bound items cannot be mailed either. E.g. ProcType
        // 0x201 sets bits 0 and 9, so the item can be mailed when unbound but cannot be sold or
        // auctioned.
        return ((ProcType & (1 << 1)) == 0) && (!IsBind());
    }

    // 是否可以出售
    public bool CanBeSold()
    {
        // Bit 0 of ProcType forbids selling.
        return (ProcType & (1 << 0)) == 0;
    }

    // 是否可以寄售
    public bool CanBeAuctioned()
    {
        // Bit 9 of ProcType forbids auctioning, and binding also blocks it.
        return ((ProcType & (1 << 9)) == 0) && (!IsBind());
    }

    // 是否可以摧毁
    public bool CanBeDestroyed()
    {
        // Bit 5 of ProcType forbids destroying.
        return (ProcType & (1 << 5)) == 0;
    }

    // 是否可以堆叠
    public bool IsPileLimit()
    {
        return PileLimit > 1;
    }

    // 是否是装备
    public bool IsEquipment() { return ClassID == IVTR_ITEMCLASS.ICID_EQUIP; }

    // 判断是否可以合并
    public bool CanMergePile(uint tid, uint expire, bool bound)
    {
        // A stack accepts more only when it can hold more than one, is below PileLimit, and
        // matches tid, expiry and bound state exactly.
        if (!IsPileLimit() || Count >= PileLimit || Tid != tid || expire != ExpireDate || IsBind() != bound)
        {
            return false;
        }
        return true;
    }

    // 合并道具
    public int MergePile(uint tid, uint expire, bool bound, int amount)
    {
        if (!CanMergePile(tid, expire, bound))
        {
            return 0;
        }

        // Returns how many were actually added; e.g. Count 15, PileLimit 20 and amount 8 add 5,
        // and the caller keeps the remaining 3.
        int canAdd = amount; 
        if (Count + canAdd > PileLimit)
        {
            canAdd = PileLimit - Count;
        }

        Count += canAdd;
        return canAdd;
    }

    // 获得名字描述
    public virtual string GetNameDesc()
    {
        return Name; 
    }

    // 获得描述
    public virtual string GetDesc(int iType = 0)
    {
        return null;
    }

    // 初始话道具公共属性
    protected void InitItemCommonData(ITEM_PROP prop)
    {
        // Subclass constructors call this after loading their essence. Items without an essence
        // keep defaults such as PileLimit 0, which makes them unstackable.
        Quality       = prop.item_quality;
        ProcType      = prop.proc_type;
        mDropModel    = prop.drop_model;
        mIconFile     = prop.icon_path;
        SellPrice     = prop.sell_price;
        PileLimit     = prop.pile_num_max;
        MaxHoldNum    = prop.max_hold;
        AuctionClass0 = prop.auction_type0;
        AuctionClass1 = prop.auction_type1;
        AuctionClass2 = prop.auction_type2;
    }

    // 计算检验码
    protected void CalculateInfoMD5(byte[] md5)
    {
    }

    protected string GetDescText(int colidx, bool newline, string format, params object[] args)
    {
        // A null format yields an empty string. Otherwise the formatted text is wrapped between
        // the colour code for colidx and the closing "[-]", with an optional trailing newline.
        if (format == null) return string.Empty;

        string descText = null;
        if (newline)
        {
            descText = string.Format("{0}{1}{2}", UEUtility.GetColorStr(colidx), string.Format(format, args), "[-]\n");
        }
        else
        {
            descText = string.Format("{0}{1}{2}", UEUtility.GetColorStr(colidx), string.Format(format, args), "[-]");
        }
        return descText;
    }
    #endregion


    /// <summary>
    /// The base check only requires a host player to exist.
    /// </summary>
    public virtual ItemUseError CheckItemIconState()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return ItemUseError.ERR_COMMON;
        }
        return ItemUseError.ERR_SUCCESS;
    }

    // 物品的信息是否被改变, 更新MD5校验码
    #region 物品的信息是否被改变
    public void UpdateInfoMD5()
    {
    }
    #endregion


    //用于比较背包的位置顺序
    public virtual bool CompareItemSequence(UEIvtrItem item)
    {
        if (item == null) return false;

        // Same ordering as SortCompareItem: ClassID, then Tid ascending, then larger Count first.
        if (ClassID < item.ClassID) return true; else if (ClassID > item.ClassID) return false;
        if (Tid < item.Tid) return true; else if (Tid > item.Tid) return false;
        if (Count > item.Count) return true; else if (Count < item.Count) return false;
        return false;
    }


    /// <summary>
    /// Caps like MergePile, but eligibility is decided by IsMergeable; returns the number actually
    /// added.
    /// </summary>
    public int MergeItem(uint tid, uint expireDate, bool bind, int amount)
    {
        if (!IsMergeable(tid, expireDate, bind))
        {
            return 0;
        }

        int canAdd = amount; 

        if (PileLimit < 1)
        {
            UELogMan.LogError("MergeItem Error : PileLimit < 1, tid == " + tid);
        }
        if (Count + canAdd > PileLimit)
        {
            canAdd = PileLimit - Count;
        }

        Count += canAdd;

        return canAdd;
    }

    //处理从其他物品合并过来后的标记信息
    public void InitNewItemState()
    {
    }


    // New UI 代码
    #region New UI 代码
    public bool IsMergeable(uint tid, uint expireDate, bool isBind)
    {
        // Same rules as CanMergePile.
        if (!IsPileLimit() || Count >= PileLimit || Tid != tid || ExpireDate != expireDate || IsBind() != isBind)
        {
            return false;
        }
        return true;
    }

    public bool IsMergeable(UEIvtrItem itemSrc)
    {
        // A null source is never mergeable.
        if (itemSrc == null)
            return false;
        return IsMergeable(itemSrc.Tid, itemSrc.ExpireDate, itemSrc.IsBind());
    }

    public void Freeze(bool isLock)
    {
        Frozen = isLock;
    }



    public string GetLinkName()
    {
        // Inserts Name into the localized ITEM_LINK_NAME format.
        return string.Format(UEGlobal.GetString("ITEM_LINK_NAME"), Name);
    }
    public string GetLinkNameWithColor()
    {
        // Colour code from Quality, then the link text, closed with "[-]".
        return GetNameColorStr() + GetLinkName() + "[-]";
    }
    public string GetNameWithColor()
    {
        return GetNameColorStr() + Name + "[-]";
    }

    /// <summary>
    /// Base returns 0; the servant stone override returns a config path ID.
    /// </summary>
    public virtual uint GetLevelPathId()
    {
        return 0;
    }

    public virtual uint GetStarPathId()
    {
        return 0;
    }

    public virtual int GetReinforceLv()
    {
        return 0;
    }
    #endregion
}
