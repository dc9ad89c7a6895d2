// Stands in for the game server: a lot of the auction, the item a role put up and its price.
public class GSLot
{
    public uint id { get; set; }
    public long seller { get; set; }
    public string seller_name { get; set; }
    public int tid { get; set; }
    public int count { get; set; }
    public uint price { get; set; }
}
