// Stands in for the game server's database: accounts and roles in a plain (JSON) file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

public class GSStore
{
    public List<GSAccount> accounts { get; set; } = new List<GSAccount>();
    public long next_role_id { get; set; } = 1001;
    public List<GSRedPacket> red_packets { get; set; } = new List<GSRedPacket>();
    public long next_red_packet_id { get; set; } = 1;
    public List<GSTeam> teams { get; set; } = new List<GSTeam>();
    public long next_team_id { get; set; } = 1;
    public List<GSCouple> couples { get; set; } = new List<GSCouple>();
    public long next_couple_id { get; set; } = 1;
    public List<GSLeague> leagues { get; set; } = new List<GSLeague>();
    public long next_league_id { get; set; } = 1;

    private string mPath;
    private readonly object mLock = new object();

    // Held while a command changes the state, so that a save never reads it half changed.
    [JsonIgnore]
    public object SyncRoot
    {
        get { return mLock; }
    }

    public static GSStore Load(string path)
    {
        GSStore store = File.Exists(path)
            ? JsonSerializer.Deserialize<GSStore>(File.ReadAllText(path))
            : new GSStore();
        store.mPath = path;
        return store;
    }

    public void Save()
    {
        lock (mLock)
        {
            File.WriteAllText(mPath, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public GSAccount FindAccount(string name)
    {
        lock (mLock)
        {
            return accounts.Find(a => a.name == name);
        }
    }

    public GSRedPacket NewRedPacket(GSRole sender, byte type, int amount, int count)
    {
        lock (mLock)
        {
            GSRedPacket packet = new GSRedPacket();
            packet.id = next_red_packet_id++;
            packet.sender = sender.id;
            packet.sender_name = sender.name;
            packet.type = type;
            packet.total_amount = amount;
            packet.amount_left = amount;
            packet.count_left = count;
            red_packets.Add(packet);
            return packet;
        }
    }

    // The next share of a packet: what is left divided by the shares left; 0 when it is empty.
    public int TakeRedPacketShare(long id)
    {
        lock (mLock)
        {
            GSRedPacket packet = red_packets.Find(p => p.id == id);
            if (packet == null || packet.count_left <= 0)
            {
                return 0;
            }
            int share = packet.amount_left / packet.count_left;
            packet.amount_left -= share;
            packet.count_left--;
            if (packet.count_left == 0)
            {
                red_packets.Remove(packet);
            }
            return share;
        }
    }

    public GSRole NewRole(GSAccount account, byte gender, byte prof, int now)
    {
        lock (mLock)
        {
            GSRole role = new GSRole();
            role.id = next_role_id++;
            role.name = account.name + role.id;
            role.gender = gender;
            role.prof = prof;
            role.level = 1;
            role.world_tid = 1;
            role.create_time = now;
            // The stand-in names the role itself, so its name counts as given.
            role.rename_time = 1;
            role.pack_size = 40;
            account.roles.Add(role);
            return role;
        }
    }
}
