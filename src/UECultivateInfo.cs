using System.Collections.Generic;

/// <summary>
/// One cultivation the host grows in a storage: its stage, blessing and training as the server
/// sends them, where it stands (locked, upgrading, at a break, at its top), and what its package
/// and stage templates say it costs. The stage template of a cultivation is its id times 100
/// plus the stage.
/// </summary>
public class UECultivateInfo
{
    public enum CultivateState
    {
        Lock = 0,
        Upgrade,
        Break,
        Max,
    }

    // What the info dialog shows it on.
    public enum VIEWPORTTYPE
    {
        WING = 0,
        MOUNT,
        SERVANT,
        SKIN,
        WEAPON,
        TITLE,
    }

    /// <summary>
    /// A prop the cultivation gives, at the current stage and at the top one.
    /// </summary>
    public class CultivateAttr
    {
        public AddonProp Cur;
        public AddonProp Max;

        public AddonProp GetMaxAddon() { return Max; }
        public int GetPower() { return Cur == null ? 0 : Cur.GetPower(); }
    }

    public UECommonCultivateDef.CultivateStorageType Storage;
    public uint CultivateId;
    public int CultivateStage;
    public int Blessing;
    public int Train;
    public bool Unlocked;
    // Every how many stages a break comes; 0 is never.
    public int BreakEvery;

    public UECultivateInfo(UECommonCultivateDef.CultivateStorageType storage, uint id)
    {
        Storage = storage;
        CultivateId = id;
    }

    private static T Data<T>(long id) where T : class
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        DATA_TYPE type;
        return dataMan == null ? null : dataMan.GetData((uint)id, ID_SPACE.ID_SPACE_CONFIG, out type) as T;
    }

    public COMMON_CULTIVATE_PACKAGE_CONFIG GetPackageConfig()
    {
        return Data<COMMON_CULTIVATE_PACKAGE_CONFIG>(CultivateId);
    }

    public COMMON_CULTIVATE_STAGE_CONFIG GetStageConfig()
    {
        return Data<COMMON_CULTIVATE_STAGE_CONFIG>(CultivateId * 100 + CultivateStage);
    }

    public int GetMaxStage()
    {
        COMMON_CULTIVATE_PACKAGE_CONFIG pack = GetPackageConfig();
        return pack == null ? 0 : pack.max_stage;
    }

    public CultivateState StateType
    {
        get
        {
            if (!Unlocked)
                return CultivateState.Lock;
            if (GetMaxStage() > 0 && CultivateStage >= GetMaxStage())
                return CultivateState.Max;
            if (BreakEvery > 0 && CultivateStage > 0 && CultivateStage % BreakEvery == 0 && Blessing == 0)
                return CultivateState.Break;
            return CultivateState.Upgrade;
        }
    }

    public uint GetUpgradeNeedItemId()
    {
        COMMON_CULTIVATE_STAGE_CONFIG stage = GetStageConfig();
        return stage == null ? 0u : stage.need_item_id;
    }

    public int GetUpgradeNeedItemNum()
    {
        COMMON_CULTIVATE_STAGE_CONFIG stage = GetStageConfig();
        return stage == null ? 0 : stage.need_item_num;
    }

    public long GetUpgradeNeedMoney()
    {
        COMMON_CULTIVATE_STAGE_CONFIG stage = GetStageConfig();
        return stage == null ? 0 : stage.cultivate_need_money;
    }

    /// <summary>
    /// Not at its top, and the host has the stage's item and money.
    /// </summary>
    public bool CheckUpgrade()
    {
        if (StateType == CultivateState.Max || StateType == CultivateState.Lock)
            return false;
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        if (GetUpgradeNeedItemId() != 0 && (packSet == null || packSet.GetItemNum(GetUpgradeNeedItemId()) < GetUpgradeNeedItemNum()))
            return false;
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        return treasure == null || treasure.Money >= GetUpgradeNeedMoney();
    }

    // The templates of this client carry no props per stage.
    public List<CultivateAttr> GetCultivateAttr() { return new List<CultivateAttr>(); }
    public List<CultivateAttr> GetMaxStageAttr() { return new List<CultivateAttr>(); }

    public List<BreakAttribute> GetBreakAttributes()
    {
        return Breaks(CultivateStage);
    }

    public List<BreakAttribute> GetMaxStageBreakAttributes()
    {
        return Breaks(GetMaxStage());
    }

    private List<BreakAttribute> Breaks(int stage)
    {
        List<BreakAttribute> list = new List<BreakAttribute>();
        if (BreakEvery <= 0)
            return list;
        for (int s = BreakEvery; s <= GetMaxStage(); s += BreakEvery)
        {
            BreakAttribute b = new BreakAttribute();
            b.OpenStage = s;
            b.Stage = stage;
            list.Add(b);
        }
        return list;
    }

    public List<UECultivateUnlockCondition> UnlockConditions = new List<UECultivateUnlockCondition>();

    public List<UECultivateUnlockCondition> GetUnlockCondition()
    {
        return UnlockConditions;
    }

    public VIEWPORTTYPE GetViewPortType()
    {
        switch (Storage)
        {
            case UECommonCultivateDef.CultivateStorageType.MOUNT:
            case UECommonCultivateDef.CultivateStorageType.MOUNT1:
            case UECommonCultivateDef.CultivateStorageType.MOUNT2:
                return VIEWPORTTYPE.MOUNT;
            case UECommonCultivateDef.CultivateStorageType.SERVANT:
                return VIEWPORTTYPE.SERVANT;
            case UECommonCultivateDef.CultivateStorageType.SKIN:
            case UECommonCultivateDef.CultivateStorageType.FLASH:
                return VIEWPORTTYPE.SKIN;
            case UECommonCultivateDef.CultivateStorageType.HORCRUX:
            case UECommonCultivateDef.CultivateStorageType.HORCRUX1:
                return VIEWPORTTYPE.WEAPON;
            case UECommonCultivateDef.CultivateStorageType.TITLE:
                return VIEWPORTTYPE.TITLE;
        }
        return VIEWPORTTYPE.WING;
    }

    public int GetWingID() { return (int)CultivateId; }
    public int GetMountID() { return (int)CultivateId; }
    public int GetServantID() { return (int)CultivateId; }
    public long GetSkinID() { return CultivateId; }
    public long GetWeaponID() { return CultivateId; }
    public int GetTitleId() { return (int)CultivateId; }
    public int GetWeaponEffectLv() { return CultivateStage; }
    public float GetScale() { return 1.0f; }
    public float GetYOffSet() { return 0.0f; }

    // Buying the stage's item from the shop is open. Upgrading on its own is open while the
    // cultivation is upgrading, and buying for it while the stage's item has a shop price.
    public bool IsOpenUpgradeItemBuy() { return true; }
    public bool IsOpenAutoUpgrade() { return StateType == CultivateState.Upgrade; }

    public bool IsOpenAutoUpgradeItemBuy()
    {
        uint itemId = GetUpgradeNeedItemId();
        return IsOpenAutoUpgrade() && IsOpenUpgradeItemBuy() && itemId != 0 && UEGlobal.GetItemPrice((int)itemId) > 0;
    }
}
