/**
 * @类名：UEIvtrItemTaskTrigger
 * @描述：任务触发道具
 */
public class UEIvtrItemTaskTrigger : UEIvtrItem
{
    public TASKDICE_ESSENCE DBEssence { get; set; }  // 基础属性

    public int taskID { get { return 0; } }        // 任务ID

    // 构造道具函数
    public UEIvtrItemTaskTrigger(uint tid, uint expire) : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_ITEM_TASKTRIGGER;

        // When no task dice config exists, Name and the common item data stay at their defaults.
        DBEssence = UEDataUtil.GetQuickUseItemConfig(tid);
        if (DBEssence != null)
        {
            // 赋值成员变量
            Name = DBEssence.name;

            // 初始化公共属性
            InitItemCommonData(DBEssence.item_prop);
        }
    }

    #region 检查道具是否能够使用
    override public bool CanUse(IVTR_TYPE ivtr, int slot, bool notifyerr = true)
    {
        // 只能在body中使用
        if (ivtr != IVTR_TYPE.IVTRTYPE_PACK)
        {
            // Checks run in this order: pack, cooldown, inventory, count. Only the first failure
            // is reported, and a missing cooldown manager fails silently.
            if (notifyerr)
                UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_BAG_ERROR"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        // 检查是否有道具使用冷却时间
        UEHostCoolTime hostCoolTime = UEGlobal.GetCoolTimeMan();
        if (hostCoolTime == null) return false;

        UEHostCoolTime.CoolTime coolTime = hostCoolTime.GetCoolTime(27);
        // Cooldown entry 27 blocks use while its CurTime is above 0; a missing entry counts as
        // ready.
        if (coolTime != null && (coolTime.CurTime > 0))
        {
            if (notifyerr)
                UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_COOLDOWN"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        // 获取物品对象
        UEInventory mInventory = UEGlobal.GetHostPack(ivtr);
        if (mInventory == null) return false;

        // 如果没有取得物品不能使用
        int amount = mInventory.GetItemNumBySlot(slot);
        // An empty slot fails even though this item object exists.
        if (amount <= 0)
        {
            if (notifyerr)
                UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_NO_ITEM"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        return true;
    }
    #endregion

    // 使用道具
    public override bool Use(IVTR_TYPE ivtr, int slot)
    {
        // Checks run without notifications, so a refused use fails silently. True means the
        // request was sent, not that it was accepted.
        if (CanUse(ivtr, slot, false))
        {
            UEC2SCmd.UseTaskDiceItem((int)Tid, (byte)ivtr, (ushort)slot);	// 发送使用道具命令

            return true;
        }
        return false;
    }
}
