/// <summary>
/// Furniture config data: furniture and home type, buy and put kinds, prices, livability need,
/// mixture arrays and an interact event, whose nested enum names only NONE.
/// </summary>
public class FURNITURE_CONFIG : DATA_BASE
{
    public int furniture_type;
    public int home_type;
    public int buy_type;
    public int put_type;
    public int price;
    public int need_livable;
    public int mixture_price;
    public int[] mixture;
    public int[] mixture_number;
    public int furniture_interact_event;

    public enum InteractEvent
    {
        NONE = 0,
    }
}
