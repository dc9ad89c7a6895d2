/*
 * Item subclass whose constructor only sets the lottery item class ID.
 */
using UnityEngine;
/// <summary>
/// 幻兽鉴定道具
/// </summary>
public class UEIvtrLottery : UEIvtrItem
{
    public UEIvtrLottery(uint tid, uint expire)
        : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_LOTTERY;
    }
}
