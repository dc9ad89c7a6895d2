// Stands in for the game server: a red packet sent by a role and what is left in it.
public class GSRedPacket
{
    public long id { get; set; }
    public long sender { get; set; }
    public int amount_left { get; set; }
    public int count_left { get; set; }
}
