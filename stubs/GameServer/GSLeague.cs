// Stands in for the game server's leagues: one league, its chairman and its members in the order
// they joined, each member's caste and each caste's rights.
using System.Collections.Generic;

public class GSLeague
{
    public long id { get; set; }
    public string name { get; set; }
    public string announce { get; set; }
    public int level { get; set; }
    public long chairman { get; set; }
    public int create_time { get; set; }
    public List<long> members { get; set; } = new List<long>();
    // Those who asked to join, in the order they asked, until the chairman answers.
    public List<long> applies { get; set; } = new List<long>();
    // The activities opened (by type), and where: "line,map".
    public Dictionary<int, string> activities { get; set; } = new Dictionary<int, string>();
    // The league skill items each caste holds (by caste): a member's daily award.
    public Dictionary<int, int> skill_items { get; set; } = new Dictionary<int, int>();

    // The castes given to members (by member); one not given holds a reserve's.
    public Dictionary<long, int> castes { get; set; } = new Dictionary<long, int>();
    // The rights (LEAGUE_RIGHTS bits) each caste below the chairman's holds (by caste).
    public Dictionary<int, long> rights { get; set; } = new Dictionary<int, long>();

    // When the chairman began to dismiss the league (0 while he has not), and who joins at once on
    // applying: with the switch on, one of the level or higher.
    public int dismiss_time { get; set; }
    public byte auto_join_switch { get; set; }
    public byte auto_join_level_min { get; set; }
    // The member impeaching the absent chairman (0 none), and since when.
    public long impeacher { get; set; }
    public int impeach_time { get; set; }

    // A member's caste: the chairman's, the one given him, or a reserve's.
    public LEAGUE_CASTES CasteOf(long roleid)
    {
        int caste;
        if (roleid == chairman)
        {
            return LEAGUE_CASTES.CASTE_CHAIRMAN;
        }
        return castes.TryGetValue(roleid, out caste) ? (LEAGUE_CASTES)caste : LEAGUE_CASTES.CASTE_RESERVE;
    }

    // Whether a member may do what the right allows: the chairman may do all.
    public bool Can(long roleid, LEAGUE_RIGHTS right)
    {
        long held;
        if (roleid == chairman)
        {
            return true;
        }
        return members.Contains(roleid) && rights.TryGetValue((int)CasteOf(roleid), out held) && (held & (long)right) != 0;
    }
}
