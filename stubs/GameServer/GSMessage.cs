// Stands in for the game server's kept private lines: one line a role was sent, and whether he has
// read it.
public class GSMessage
{
    public long sender { get; set; }
    public string text { get; set; }
    // When it was sent (Unix ms, on the stand-in's clock).
    public long time { get; set; }
    public bool read { get; set; }
}
