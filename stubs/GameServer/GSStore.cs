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
    public List<GSLot> lots { get; set; } = new List<GSLot>();
    public uint next_lot_id { get; set; } = 1;
    // The lots bought, kept for their sellers' stalls.
    public List<GSLot> sold_lots { get; set; } = new List<GSLot>();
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
            packet.total_count = count;
            red_packets.Add(packet);
            return packet;
        }
    }

    // The next share of a packet for the role: what is left divided by the shares left; 0 when it
    // is empty or the role took its share already. An emptied packet is kept for its record.
    public int TakeRedPacketShare(long id, GSRole role)
    {
        lock (mLock)
        {
            GSRedPacket packet = red_packets.Find(p => p.id == id);
            if (packet == null || packet.count_left <= 0 || packet.receivers.Exists(r => r.roleid == role.id))
            {
                return 0;
            }
            int share = packet.amount_left / packet.count_left;
            packet.amount_left -= share;
            packet.count_left--;
            packet.receivers.Add(new GSRedPacketShare { roleid = role.id, name = role.name, amount = share });
            return share;
        }
    }

    public GSRedPacket FindRedPacket(long id)
    {
        lock (mLock)
        {
            return red_packets.Find(p => p.id == id);
        }
    }

    public GSLot NewLot(GSRole seller, int tid, int count, uint price)
    {
        lock (mLock)
        {
            GSLot lot = new GSLot { id = next_lot_id++, seller = seller.id, seller_name = seller.name, tid = tid, count = count, price = price };
            lots.Add(lot);
            return lot;
        }
    }

    // The lot leaves the auction for the buyer; null when it is gone or the buyer's own.
    public GSLot TakeLot(uint id, GSRole buyer)
    {
        lock (mLock)
        {
            GSLot lot = lots.Find(l => l.id == id);
            if (lot == null || lot.seller == buyer.id || buyer.money < lot.price)
            {
                return null;
            }
            lots.Remove(lot);
            return lot;
        }
    }

    // Every role of every account.
    public List<GSRole> Roles()
    {
        lock (mLock)
        {
            List<GSRole> roles = new List<GSRole>();
            foreach (GSAccount account in accounts)
            {
                roles.AddRange(account.roles);
            }
            return roles;
        }
    }

    public GSRole FindRole(long id)
    {
        return Roles().Find(r => r.id == id);
    }

    public GSRole FindRole(string name)
    {
        return Roles().Find(r => r.name == name);
    }

    // The roles kept of the ids, in their order.
    public List<GSRole> FindRoles(IEnumerable<long> ids)
    {
        List<GSRole> roles = new List<GSRole>();
        foreach (long id in ids)
        {
            GSRole role = FindRole(id);
            if (role != null)
            {
                roles.Add(role);
            }
        }
        return roles;
    }

    public GSTeam TeamOf(long roleid)
    {
        return teams.Find(t => t.members.Contains(roleid));
    }

    public GSLeague LeagueOf(long roleid)
    {
        return leagues.Find(l => l.members.Contains(roleid));
    }

    public GSCouple CoupleOf(long roleid)
    {
        return couples.Find(c => c.husband == roleid || c.wife == roleid);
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
