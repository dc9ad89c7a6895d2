/*
 * A quick-action prompt for one skin. It can show only while the user skin data exists and the
 * skin is still locked. It shows the skin's unlock item and count on a DlgInventoryItem and opens
 * the skin dialog when acted on.
 */
using UnityEngine;

/// <summary>
/// Prompt for a skin the host can unlock now. The payload is the skin's id (a boxed uint).
/// </summary>
public class UEQuickUnlockSkin : UEQuickActionBase
{
    public uint skinId;

    public UEQuickUnlockSkin(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.UNLOCK_SKIN, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        // Unboxing needs exactly a boxed uint; any other boxed type, such as int, throws
        // InvalidCastException.
        skinId = (uint)data;
    }

    public override uint GetID()
    {
        return skinId;
    }

    public override bool CanShow()
    {
        UEHostUserSkin skin = UEGlobal.GetUserSkin();
        return skin != null && !skin.IsSkinUnlock(skinId);
    }

    public override void DoAction()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgSkinMain>(false);
    }

    public override void SetContent(GameObject obj)
    {
        if (obj != null)
        {
            DlgInventoryItem item = obj.GetComponent<DlgInventoryItem>();
            UEHostUserSkin skin = UEGlobal.GetUserSkin();
            // When the skin data or its config is missing, the item slot is left as it was.
            SKIN_CONFIG config = skin != null ? skin.GetConfig(skinId) : null;
            if (item != null && config != null)
            {
                item.SetItem(config.unlock_item_id, config.unlock_item_num_forever);
            }
        }
    }
}
