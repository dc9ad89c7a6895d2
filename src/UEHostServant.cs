using System.Collections.Generic;

/// <summary>
/// The host's servants by template: which are active, their stars, level and props, the shapes
/// unlocked, and which servant stands in each summon place.
/// </summary>
public class UEHostServant
{
    public const int MAX_SUMMON_LOCATION = 4;
    public const int EQUIP_SLOT_NUM = 4;

    public class ServantItem
    {
        private Dictionary<int, int> mSkillPoints = new Dictionary<int, int>();

        public SERVANT_CONFIG BaseConf;
        public bool Actived;
        public int StarNum;
        public int Level;
        public int Exp;
        public int FightPower;
        public int Attack;
        public int Defence;
        public int HP;
        public int AttackFactor;
        public int HpFactor;
        public int DefenceFactor;
        public int[] Equips = new int[EQUIP_SLOT_NUM];

        /// <summary>
        /// The servant of template tid, or null for a tid that is no servant.
        /// </summary>
        public static ServantItem CreateServantItem(uint tid)
        {
            DataMan dataMan = UEGlobal.GetDataMan();
            if (dataMan == null)
                return null;
            DATA_TYPE type;
            SERVANT_CONFIG conf = dataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_CONFIG;
            if (conf == null)
                return null;
            ServantItem item = new ServantItem();
            item.BaseConf = conf;
            return item;
        }

        public uint GetID()
        {
            return BaseConf == null ? 0 : BaseConf.id;
        }

        public string GetName()
        {
            return BaseConf == null ? string.Empty : BaseConf.name;
        }

        public void SetSkillPoint(int skill, int point)
        {
            mSkillPoints[skill] = point;
        }

        /// <summary>
        /// An active servant below the host's level can be raised.
        /// </summary>
        public bool CanShowUpgradeRedPoint()
        {
            return Actived && Level < UEGlobal.GetHostPlayerLevel();
        }
    }

    private Dictionary<uint, ServantItem> mItems = new Dictionary<uint, ServantItem>();
    private List<long> mActiveShapes = new List<long>();

    public ServantItem[] ArrSummonedServant = new ServantItem[MAX_SUMMON_LOCATION];
    public int SummonLocationNum;

    /// <summary>
    /// The servant of template tid, made on first asking; null for a tid that is no servant.
    /// </summary>
    public ServantItem GetServantItem(long tid)
    {
        ServantItem item;
        if (mItems.TryGetValue((uint)tid, out item))
            return item;
        item = ServantItem.CreateServantItem((uint)tid);
        if (item != null)
            mItems[(uint)tid] = item;
        return item;
    }

    /// <summary>
    /// The servants that the host's data has named so far.
    /// </summary>
    public List<ServantItem> GetAllServants()
    {
        return new List<ServantItem>(mItems.Values);
    }

    public void SetServantStarNum(long tid, int starNum)
    {
        ServantItem item = GetServantItem(tid);
        if (item != null)
            item.StarNum = starNum;
    }

    public void ActiveServantShape(long shapeId)
    {
        if (!mActiveShapes.Contains(shapeId))
            mActiveShapes.Add(shapeId);
    }

    /// <summary>
    /// Puts the servant in summon place location; a tid of 0 empties it.
    /// </summary>
    public void SummonServant(long tid, int location)
    {
        if (location < 0 || location >= ArrSummonedServant.Length)
            return;
        ArrSummonedServant[location] = tid == 0 ? null : GetServantItem(tid);
    }

    public int GetCurSummonNum()
    {
        return SummonLocationNum < ArrSummonedServant.Length ? SummonLocationNum : ArrSummonedServant.Length;
    }

    public ServantItem GetSummonServant(int location)
    {
        if (location < 0 || location >= ArrSummonedServant.Length)
            return null;
        return ArrSummonedServant[location];
    }

    /// <summary>
    /// The servants not active yet whose stones the host holds.
    /// </summary>
    public List<ServantItem> GetCanActiveServants()
    {
        List<ServantItem> lst = new List<ServantItem>();
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        if (packSet == null)
            return lst;
        foreach (ServantItem item in mItems.Values)
        {
            if (!item.Actived && item.BaseConf != null && packSet.GetItemNum(item.BaseConf.active_item_id) > 0)
                lst.Add(item);
        }
        return lst;
    }

    /// <summary>
    /// A summon place is free while fewer servants stand than places are open.
    /// </summary>
    public bool CanShowSlotRedPoint()
    {
        int used = 0;
        for (int i = 0; i < GetCurSummonNum(); i++)
        {
            if (ArrSummonedServant[i] != null)
                used++;
        }
        return used < GetCurSummonNum() && GetCanActiveServants().Count + CountActived() > used;
    }

    private int CountActived()
    {
        int num = 0;
        foreach (ServantItem item in mItems.Values)
        {
            if (item.Actived)
                num++;
        }
        return num;
    }

    /// <summary>
    /// A summoned servant with an empty equipment slot.
    /// </summary>
    public bool CanShowServantEquipRedPoint()
    {
        for (int i = 0; i < ArrSummonedServant.Length; i++)
        {
            ServantItem item = ArrSummonedServant[i];
            if (item == null)
                continue;
            for (int j = 0; j < item.Equips.Length; j++)
            {
                if (item.Equips[j] == 0)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Whether the shape is still to unlock; with no shape given, whether any summoned servant's
    /// shape is.
    /// </summary>
    public bool CanUnlockServantShape(long shapeId = -1)
    {
        if (shapeId >= 0)
            return !mActiveShapes.Contains(shapeId);
        for (int i = 0; i < ArrSummonedServant.Length; i++)
        {
            ServantItem item = ArrSummonedServant[i];
            if (item != null && item.BaseConf != null && !mActiveShapes.Contains(item.BaseConf.shape_id))
                return true;
        }
        return false;
    }
}
