// Stands in for the game server: a role and the state the stand-in keeps for it.
using System.Collections.Generic;

public class GSRole
{
    public long id { get; set; }
    public string name { get; set; }
    public byte gender { get; set; }
    public byte prof { get; set; }
    public int level { get; set; }
    public long exp { get; set; }
    public long money { get; set; }
    public int world_tid { get; set; }
    public float x { get; set; }
    public float y { get; set; }
    public float z { get; set; }
    public sbyte status { get; set; }
    public int delete_time { get; set; }
    public int create_time { get; set; }
    // 0 while the first rename is still to come (the client then shows no name).
    public ushort rename_time { get; set; }
    public int pack_size { get; set; }
    public List<GSItem> pack { get; set; } = new List<GSItem>();
    public List<GSItem> equipment { get; set; } = new List<GSItem>();
    public Dictionary<int, int> skills { get; set; } = new Dictionary<int, int>();
    public List<uint> tasks { get; set; } = new List<uint>();
    public List<uint> finished_tasks { get; set; } = new List<uint>();
    public int wing { get; set; }
    // The client's settings (GetGameConfig / SetGameConfig), as it sent them.
    public byte[] game_config { get; set; }
    public List<uint> horcruxes { get; set; } = new List<uint>();
    // Counters of the growth systems, by name ("lattice.<horcrux>.<node>", "star.<lucky>" ...).
    public Dictionary<string, int> vars { get; set; } = new Dictionary<string, int>();
    // The carried equipment (IVTR_EQUIP_PACK) and the packs other than these, by their IVTR_TYPE.
    public List<GSItem> equip_pack { get; set; } = new List<GSItem>();
    public Dictionary<int, List<GSItem>> other_packs { get; set; } = new Dictionary<int, List<GSItem>>();
    // When each cool time the stand-in keeps runs out (Unix ms), by the client's index.
    public Dictionary<int, long> cool_ends { get; set; } = new Dictionary<int, long>();
    // The diamonds and bound diamonds.
    public long cash { get; set; }
    public long bind_cash { get; set; }
    // The held tasks' state, and the bounties' grade and target, held or finished.
    public Dictionary<uint, GSTask> task_data { get; set; } = new Dictionary<uint, GSTask>();
    // The wings the role has, by tid, at their stage (2: trained, it can be worn).
    public Dictionary<int, int> wings { get; set; } = new Dictionary<int, int>();
    // The roles he befriended, black-listed, and who killed him.
    public List<long> friends { get; set; } = new List<long>();
    public List<long> black_list { get; set; } = new List<long>();
    public List<long> foes { get; set; } = new List<long>();
    // His mails, and the id of the last one sent to him.
    public List<GSMail> mails { get; set; } = new List<GSMail>();
    public ushort next_mail_id { get; set; }
    // The private lines sent to him, kept for the talks; those sent while he was away wait unread.
    public List<GSMessage> messages { get; set; } = new List<GSMessage>();
    // The team platform's sign-up waiting for its answer, the dungeon the role is in, and where it
    // entered from.
    public int platform_tid { get; set; }
    public int dungeon_tid { get; set; }
    public float[] return_pos { get; set; }
    // The arena battles won and fought.
    public int arena_win { get; set; }
    public int arena_total { get; set; }
    // The arena fights, the last one last.
    public List<GSArenaFight> arena_fights { get; set; } = new List<GSArenaFight>();
    // The mounts unlocked and the one ridden.
    public List<int> mounts { get; set; } = new List<int>();
    public int riding { get; set; }
    // The servants.
    public List<int> servants { get; set; } = new List<int>();
    // The summon places open (none at first), and the servant standing in each place taken.
    public int summon_places { get; set; }
    public Dictionary<int, int> summoned { get; set; } = new Dictionary<int, int>();
    // The camp joined (0 none).
    public byte camp { get; set; }
    // The role's health, in the stand-in's world; a new role's is whole, cut to his profession's
    // and level's most when he comes in.
    public int hp { get; set; } = int.MaxValue;
    // The role's awakenings, by their lucky config, at their star (advance 1).
    public Dictionary<int, int> awakes { get; set; } = new Dictionary<int, int>();
    // The roles this role recruited (its spread's followers).
    public List<long> followers { get; set; } = new List<long>();
    // The role's specialisation (its skills' branch); 0 before one is chosen.
    public byte branch { get; set; }
    // The house the role owns (its indoor config, 0 none) and the furniture in it.
    public int house_tid { get; set; }
    public List<GSFurniture> furniture { get; set; } = new List<GSFurniture>();
    // Whose house the role is in, while in one.
    public long home_owner { get; set; }
    // His home's announcement, who may visit it (couple, friends, league, team, strangers: 1 may),
    // and what its visitors left on its board.
    public string home_board { get; set; } = "";
    public sbyte[] home_access { get; set; } = new sbyte[] { 1, 1, 1, 1, 1 };
    public List<GSHomeMessage> home_messages { get; set; } = new List<GSHomeMessage>();
}
