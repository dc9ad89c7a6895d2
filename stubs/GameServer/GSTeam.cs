// Stands in for the game server's teams: one team, its leader and its members in the order they
// joined.
using System.Collections.Generic;

public class GSTeam
{
    public long id { get; set; }
    public long leader { get; set; }
    public List<long> members { get; set; } = new List<long>();
}
