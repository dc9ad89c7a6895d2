/*
 * Fills one grid cell that describes a single unlock condition. SetInfo stores the condition and
 * reads its current and maximum progress, then switches on the condition type to choose which
 * widgets appear. Item conditions show the item icon and a button that opens that item's hover
 * when clicked. Task and system conditions hide both and show a text description instead. The
 * progress label is written for every type, and ItemBtnOnClick depends on SetInfo having stored a
 * condition first.
 */
using UnityEngine;

/// <summary>
/// 解锁条件
/// </summary>
public class DlgCommonCultivateConditionCell : DlgGridCell
{
    public DlgInventoryItem NeedItem;
    //通过道具获取途径
    public DlgButton ItemBtn;
    public UILabel DescLabel;
    public UILabel NumLabel;

    /// <summary>
    /// Kept so the click handler, which runs later, can read the item id of the condition last
    /// passed to SetInfo.
    /// </summary>
    UECultivateUnlockCondition mUnlockCondition;


    public void SetInfo(UECultivateUnlockCondition unlockCondition)
    {
        mUnlockCondition = unlockCondition;
        int cur =0;
        int max =0 ;
        // Progress is read before the switch so NumLabel gets it whatever the type; for example
        // cur 3 and max 5 show "3/5".
        unlockCondition.GetProgress(ref cur,ref max);

        switch (mUnlockCondition.UType)
        {
            case UECultivateUnlockCondition.UnlockConditionType.Item:
                {
                    if (NeedItem != null)
                    {
                        NeedItem.gameObject.SetActive(true);
                        NeedItem.SetItem(unlockCondition.ItemId);
                    }


                    if (ItemBtn != null)
                    {
                        ItemBtn.Show();
                        ItemBtn.SetOnClickCallback(ItemBtnOnClick);
                    }

                    if (DescLabel != null)
                    {
                        // Cleared so that description text left by an earlier task or system
                        // condition on this same cell does not remain.
                        DescLabel.text = string.Empty;
                    }
                }
                break;
            case UECultivateUnlockCondition.UnlockConditionType.Task:
                {
                    if (NeedItem != null)
                    {
                        NeedItem.gameObject.SetActive(false);
                    }

                    if (ItemBtn != null)
                    {
                        ItemBtn.Hide();
                    }
                    
                    if (DescLabel != null)
                    {
                        DescLabel.text = UEGlobal.GetDataMan().GetTextByID(unlockCondition.TaskDesc);
                    }

                    // With the debug flag on, the task id is appended straight after the
                    // description text, with no separator.
                    if (UEGlobal.GetConfig().DebugSet.showID)
                    {
                        DescLabel.text+=(unlockCondition.TaskId);
                    }
                }
                break;
            case UECultivateUnlockCondition.UnlockConditionType.System:
                {
                    if (NeedItem != null)
                    {
                        NeedItem.gameObject.SetActive(false);
                    }

                       if (ItemBtn != null)
                     {
                        ItemBtn.Hide();
                     }


                    if (DescLabel != null)
                    {
                        DescLabel.text = mUnlockCondition.GetUnlockDesc();
                    }
                }
                break;

        }

        // A condition type matched by none of the cases still gets its progress written here, and
        // the other widgets keep their previous state.
        if (NumLabel != null)
        {
            NumLabel.text = cur+"/"+max;
        }
    }



    void ItemBtnOnClick()
    {
        if (mUnlockCondition != null)
        {
            UIUtility.ShowIvtrItemHover(mUnlockCondition.ItemId, DlgEquipHover.From.Other);
        }
    }
}
