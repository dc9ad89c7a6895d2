// Stands in for the game server's homes: a message a visitor left on a home's board.
public class GSHomeMessage
{
    public long visitor { get; set; }
    public string visitor_name { get; set; }
    public byte prof { get; set; }
    public byte gender { get; set; }
    public string content { get; set; }
    public long time { get; set; }
}
