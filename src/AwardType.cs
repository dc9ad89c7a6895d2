/// <summary>
/// Award kinds: None is zero, then item, money, cash and bound cash.
/// </summary>
public enum AwardType
{
    None = 0,
    Item,
    Money,
    Cash,
    BindCash,
}
