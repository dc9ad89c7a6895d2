/// <summary>
/// Icons of the common rewards: money, cash and bound cash have fixed sprites, an item shows its own.
/// </summary>
public class UECommonAward
{
    public static string GetCommonItemIcon(AwardType type, int itemTid)
    {
        switch (type)
        {
            case AwardType.Money:
                return UIShareRes.Gold;
            case AwardType.Cash:
                return UIShareRes.Item_Diamond_Gold;
            case AwardType.BindCash:
                return UIShareRes.Item_Diamond_Blue;
            case AwardType.Item:
                UEIvtrItem item = itemTid > 0 ? UEDataUtil.GetIvrtInfo((uint)itemTid) : null;
                return item == null ? string.Empty : item.GetIconName();
        }
        return string.Empty;
    }
}
