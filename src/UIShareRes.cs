/// <summary>
/// Names of the sprites that many dialogs share.
/// </summary>
public class UIShareRes
{
    public const string Gold = "Gold";
    public const string Item_Diamond_Gold = "Item_Diamond_Gold";
    public const string Item_Diamond_Blue = "Item_Diamond_Blue";
    public const string icon_league_contri = "icon_league_contri";
    public const string Item_Full_Exp = "Item_Full_Exp";
}
