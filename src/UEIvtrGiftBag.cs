/*
 * Item subclass whose constructor only sets the gift bag class ID.
 */
using UnityEngine;

public class UEIvtrGiftBag : UEIvtrItem
{
    public UEIvtrGiftBag(uint tid, uint expire) : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_GIFTBAG;
    }
}
