// Stands in for the game server's world around the role: the host's speed and the walk he is kept
// at, the NPCs, monsters and mines that his scene's data places, the fights with the monsters, the
// gathering of the mines, the cure of a dying friend and the weapons of the players in sight.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelraVex;
using LANRAREL;
using UnityEngine;

public partial class GSWorld
{
    // Units per second, on foot and mounted.
    private const float RUN_SPEED = 5f;
    private const float MOUNT_SPEED = 8f;
    private const int ID_KIND_SHIFT = 56;
    // The seconds before a dead role may revive for free.
    private const int REVIVE_DELAY = 2;
    // How near the host cures a friend (the client's CURE_FRIEND_DIST).
    private const float CURE_DIST = 3f;
    // The revive config's id (DlgRevive's ConfID); a free revive (type 1) gives back its free
    // share of the health, a paid one (type 0) that of its first step for its item or cash.
    private const uint RESURRECT_CONFIG = 2583;
    private const int FREE_REVIVE = 1;
    // The camps as bits: roles are of the first, monsters of the second (their enemies by
    // ENEMY_FACTION_CONFIG); service NPCs of none.
    private const uint PLAYER_FACTION = 1;
    private const uint MONSTER_FACTION = 2;

    // An NPC, monster or mine that the stand-in placed.
    private class GSSpawn
    {
        public long id;
        public uint tid;
        public Vector3 pos;
        public bool monster;
        public int hp;
    }

    private readonly Dictionary<long, GSSpawn> mSpawns = new Dictionary<long, GSSpawn>();
    private int mDeaths;

    // With the host's data, the world around him: his speed, and what his scene's data places.
    private void EnterSight()
    {
        UEGSS2CUpdateSelfSpeed speed = Make<UEGSS2CUpdateSelfSpeed>();
        speed.speed = RUN_SPEED;
        speed.mount_speed = MOUNT_SPEED;
        speed.fly_speed = MOUNT_SPEED;
        Send(speed);

        if (mSpawns.Count == 0)
        {
            Spawn();
        }
        List<InfoNPC> npcs = new List<InfoNPC>();
        List<InfoMatter> matters = new List<InfoMatter>();
        foreach (GSSpawn s in mSpawns.Values)
        {
            if (UENetDef.IsMatterID(s.id))
            {
                InfoMatter m = new InfoMatter();
                m.mid = s.id;
                m.tid = s.tid;
                m.pos = s.pos;
                matters.Add(m);
                continue;
            }
            InfoNPC n = new InfoNPC();
            n.nid = s.id;
            n.tid = s.tid;
            n.pos = s.pos;
            n.name = mLink.Templates.Name(s.monster ? "MONSTER_CONFIG" : "NPC_CONFIG", s.tid);
            n.strong_factor = 1.0f;
            n.faction = s.monster ? MONSTER_FACTION : 0;
            npcs.Add(n);
        }
        UEGSS2CNPCInfoList npcList = Make<UEGSS2CNPCInfoList>();
        npcList.count = (ulong)npcs.Count;
        npcList.infoList = npcs.ToArray();
        Send(npcList);
        foreach (GSSpawn s in mSpawns.Values)
        {
            if (s.monster)
            {
                SendNpcHp(s);
            }
        }
        UEGSS2CMatterInfoList matterList = Make<UEGSS2CMatterInfoList>();
        matterList.infoList = matters.ToArray();
        Send(matterList);
    }

    // Places the scene's NPCs, monsters and mines: each record's number of its template at the
    // record's place.
    private void Spawn()
    {
        string folder = SceneDataFolder();
        if (folder == null)
        {
            return;
        }
        foreach (UEScnData data in ReadScnData(folder, ScnDataType.SDT_SERVNPC))
        {
            UEScnDataNpc npc = (UEScnDataNpc)data;
            AddSpawns(1, npc.AIGen.TID, npc.AIGen.Num, npc.Area.Pos, false);
        }
        foreach (UEScnData data in ReadScnData(folder, ScnDataType.SDT_MONSTER))
        {
            UEScnDataMonster monster = (UEScnDataMonster)data;
            AddSpawns(1, monster.AIGen.TID, monster.AIGen.Num, monster.Area.Pos, true);
        }
        foreach (UEScnData data in ReadScnData(folder, ScnDataType.SDT_MINE))
        {
            UEScnDataMine mine = (UEScnDataMine)data;
            AddSpawns(2, (uint)mine.AIGen.Template, mine.AIGen.Number, mine.Area.Pos, false);
        }
    }

    private void AddSpawns(long kind, uint tid, int count, Vector3 pos, bool monster)
    {
        for (int i = 0; i < count; i++)
        {
            GSSpawn s = new GSSpawn();
            s.id = (kind << ID_KIND_SHIFT) | (long)(mSpawns.Count + 1);
            s.tid = tid;
            s.pos = pos + new Vector3(i, 0, 0);
            s.monster = monster;
            s.hp = (int)mLink.Templates.Value("MONSTER_CONFIG", tid, "hp");
            mSpawns[s.id] = s;
        }
    }

    // The data folder of the role's scene, as the instance list names it ("Scenes&Town&Town" keeps
    // its data in Scenes/Town/data).
    private string SceneDataFolder()
    {
        string res = mLink.Templates.ResourcesDir;
        string list = res == null ? null : Path.Combine(res, "Config", "InstanceInfoConfig.xml");
        if (list == null || !File.Exists(list))
        {
            return null;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(list);
        foreach (XmlElement inst in doc.DocumentElement.GetElementsByTagName("instance"))
        {
            if (inst.GetAttribute("id") == mRole.world_tid.ToString() && inst["path"] != null)
            {
                string path = inst["path"].InnerText.Replace('&', '/');
                return Path.Combine(res, path.Substring(0, path.LastIndexOf('/') + 1), "data");
            }
        }
        return null;
    }

    // The records of one kind, read as the client's scene reads them.
    private static List<UEScnData> ReadScnData(string folder, ScnDataType type)
    {
        List<UEScnData> list = new List<UEScnData>();
        string path = Path.Combine(folder, type.ToString().Substring(4).ToLower() + ".bytes");
        UEBinaryFile fs = new UEBinaryFile();
        if (!File.Exists(path) || !fs.OpenRead(File.ReadAllBytes(path)))
        {
            return list;
        }
        uint version = fs.Reader.ReadUInt32();
        int count = fs.Reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            uint id = fs.Reader.ReadUInt32();
            UEScnData data = type == ScnDataType.SDT_MINE ? new UEScnDataMine() : type == ScnDataType.SDT_MONSTER ? (UEScnData)new UEScnDataMonster() : new UEScnDataNpc();
            if (!data.Load(fs, version))
            {
                break;
            }
            data.ID = id;
            list.Add(data);
        }
        fs.Close();
        return list;
    }

    // A cast puts the skill into the cooldown that its data gives; on a monster it does the damage
    // of the skill's first process, and at 0 HP the monster dies and the host gets its experience.
    private void Strike(UEGSC2SCastSkill cast)
    {
        LoadSkills();
        SkillExpTypes.SKILL_ESSENCE ess;
        if (!sEssences.TryGetValue((uint)cast.skill_id, out ess))
        {
            return;
        }
        UEGSS2CSetCoolDown cool = Make<UEGSS2CSetCoolDown>();
        cool.idx = UEHostCoolTime.SKILL_CT_START + cast.skill_id;
        cool.cdTime = (int)Expression(ess.exp_cooldown_time);
        Send(cool);

        GSSpawn s;
        SkillExpTypes.SKILL_PROCESS proc;
        if (!mSpawns.TryGetValue(cast.target, out s) || !s.monster || s.hp <= 0 || !sProcesses.TryGetValue(ess.process_id[0], out proc))
        {
            return;
        }
        int damage = (int)Expression(proc.exp_target_account_data[0]);
        s.hp -= damage;
        UEGSS2CObjBeAttacked hit = Make<UEGSS2CObjBeAttacked>();
        hit.victim = s.id;
        hit.attacker = mRole.id;
        hit.damage = damage;
        hit.skill = cast.skill_id;
        hit.actAni = new float[0];
        Send(hit);
        SendNpcHp(s);
        if (s.hp > 0)
        {
            StrikeBack(s);
            return;
        }
        UEGSS2CNPCDied died = Make<UEGSS2CNPCDied>();
        died.idNPC = s.id;
        died.idKiller = mRole.id;
        Send(died);
        CountTaskKill((int)s.tid);
        // A kill, a reason that the client does not single out.
        GiveExp((int)mLink.Templates.Value("MONSTER_CONFIG", s.tid, "exp"), 1, s.pos);
    }

    // The role gets exp for a reason as the client reads it; each time his exp reaches his level's
    // need (the level-exp config), his level goes up and the rest is kept, and his props follow.
    private void GiveExp(long exp, int reason, Vector3 pos)
    {
        mRole.exp += exp;
        UEGSS2CReceiveExp got = Make<UEGSS2CReceiveExp>();
        got.exp = exp;
        got.reason = reason;
        got.pos = pos;
        Send(got);
        int level = mRole.level;
        for (long need = mLink.Templates.LevelExp(mRole.level); need > 0 && mRole.exp >= need; need = mLink.Templates.LevelExp(mRole.level))
        {
            mRole.exp -= need;
            mRole.level++;
            UEGSS2CLevelUp up = Make<UEGSS2CLevelUp>();
            up.idPlayer = mRole.id;
            up.LV = mRole.level;
            Send(up);
        }
        if (mRole.level > level)
        {
            SendHostProps();
        }
        UEGSS2CHostExp total = Make<UEGSS2CHostExp>();
        total.exp = mRole.exp;
        Send(total);
    }

    // A monster that lives on hits back with its attack; the role dies at 0 HP and is told when
    // he may revive.
    private void StrikeBack(GSSpawn s)
    {
        int damage = (int)mLink.Templates.Value("MONSTER_CONFIG", s.tid, "attack");
        if (mRole.hp <= 0 || damage <= 0)
        {
            return;
        }
        mRole.hp = Math.Max(0, mRole.hp - damage);
        UEGSS2CObjBeAttacked hit = Make<UEGSS2CObjBeAttacked>();
        hit.victim = mRole.id;
        hit.attacker = s.id;
        hit.damage = damage;
        hit.actAni = new float[0];
        Send(hit);
        Send(SelfHp(mRole));
        if (mRole.hp > 0)
        {
            return;
        }
        mDeaths++;
        UEGSS2CHostDied died = Make<UEGSS2CHostDied>();
        died.idKiller = s.id;
        Send(died);
        UEGSS2CHostResurrectInfo info = Make<UEGSS2CHostResurrectInfo>();
        info.dead_count = mDeaths;
        info.resurrect_delay = REVIVE_DELAY;
        Send(info);
        TellLeagueOfDeath();
    }

    // A monster's HP, against its template's, as its target frame shows them.
    private void SendNpcHp(GSSpawn s)
    {
        UEGSS2CNPCInfo0 info = Make<UEGSS2CNPCInfo0>();
        info.idNPC = s.id;
        info.hp = Math.Max(0, s.hp);
        info.maxHp = (int)mLink.Templates.Value("MONSTER_CONFIG", s.tid, "hp");
        Send(info);
    }

    // The role revives with the health that the revive gives back; a paid one takes the item of
    // the config's first step, else its cash price, and is refused when the role has neither.
    private void Revive(int type)
    {
        string share = "resurrect_free_hp_recover";
        if (type != FREE_REVIVE)
        {
            share = "ResurrectList/resurrect_hp_recover";
            int tid = (int)mLink.Templates.Value("RESURRECT_TIME_CONFIG", RESURRECT_CONFIG, "ResurrectList/resurrect_item_tid");
            if (TakeItem(tid, (int)mLink.Templates.Value("RESURRECT_TIME_CONFIG", RESURRECT_CONFIG, "ResurrectList/resurrect_item_num")))
            {
                SendPack();
            }
            else if (!PayCash((long)mLink.Templates.Value("RESURRECT_TIME_CONFIG", RESURRECT_CONFIG, "ResurrectList/resurrect_cash_price")))
            {
                UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
                err.message = (int)GS_ERROR.ERR_FATAL_ERR;
                Send(err);
                return;
            }
        }
        mRole.hp = (int)(MaxHp(mRole) * mLink.Templates.Value("RESURRECT_TIME_CONFIG", RESURRECT_CONFIG, share));
        UEGSS2CPlayerRevive re = Make<UEGSS2CPlayerRevive>();
        re.idPlayer = mRole.id;
        re.sReviveType = type;
        re.pos = new Vector3(mRole.x, mRole.y, mRole.z);
        Send(re);
        Send(SelfHp(mRole));
    }

    // An expression's value; the plain numbers of the shipped data, 0 for none.
    private static double Expression(uint id)
    {
        double value;
        return sExpressions.TryGetValue(id, out value) ? value : 0;
    }

    // The host gathers the mine: the gathering starts and ends, the mine's item (MINE_CONFIG's
    // item_id, the stand-in's own attribute) goes into the pack, and the mine is gone.
    private void Gather(long mid)
    {
        GSSpawn s;
        if (!mSpawns.TryGetValue(mid, out s) || !UENetDef.IsMatterID(mid))
        {
            return;
        }
        UEGSS2CPlayerGatherOpStart start = Make<UEGSS2CPlayerGatherOpStart>();
        start.mid = mid;
        start.pid = mRole.id;
        start.use_time_in_sec = 1;
        Send(start);
        UEGSS2CPlayerGatherEnd end = Make<UEGSS2CPlayerGatherEnd>();
        end.pid = mRole.id;
        Send(end);
        mSpawns.Remove(mid);
        UEGSS2CObjectDisappear gone = Make<UEGSS2CObjectDisappear>();
        gone.idObj = mid;
        Send(gone);
        AddItem((int)mLink.Templates.Value("MINE_CONFIG", s.tid, "item_id"), 1);
        SendPack();
    }

    // The host cures a dying friend of his team who stands near: the cure starts and ends, and the
    // friend lives again at full health, his own client told.
    private void Cure(long dying)
    {
        GSRole friend = mLink.Store.FindRole(dying);
        GSTeam team = mLink.Store.teams.Find(t => t.members.Contains(mRole.id));
        if (friend == null || friend.hp > 0 || team == null || !team.members.Contains(dying)
            || (friend.x - mRole.x) * (friend.x - mRole.x) + (friend.z - mRole.z) * (friend.z - mRole.z) > CURE_DIST * CURE_DIST)
        {
            return;
        }
        UEGSS2CPlayerCureStart start = Make<UEGSS2CPlayerCureStart>();
        start.idDoctor = mRole.id;
        start.idDyingPlayer = dying;
        start.use_time_in_sec = 1;
        Send(start);
        UEGSS2CPlayerCureStop stop = Make<UEGSS2CPlayerCureStop>();
        stop.idDoctor = mRole.id;
        stop.idDyingPlayer = dying;
        stop.reason = (int)UENetDef.CURE_STOP_REASON.FINISH;
        Send(stop);
        friend.hp = MaxHp(friend);
        UEGSS2CPlayerRevive re = Make<UEGSS2CPlayerRevive>();
        re.idPlayer = friend.id;
        re.pos = new Vector3(friend.x, friend.y, friend.z);
        Send(re);
        GSLink link = mLink.Server.FindLink(friend.id);
        if (link != null)
        {
            link.SendCmd(re);
            link.SendCmd(SelfHp(friend));
        }
    }

    // The roles in the same world see the role's worn weapon and its reinforce level.
    private void SendEquipChanged()
    {
        GSItem weapon = mRole.equipment.Find(i => i.slot == (int)EQUIPMENT_SLOT.WEAPON);
        UEGSS2CEquipInfoChanged changed = Make<UEGSS2CEquipInfoChanged>();
        changed.idPlayer = mRole.id;
        changed.weaponID = weapon == null ? 0u : (uint)weapon.tid;
        changed.effectLvl = weapon == null ? 0 : weapon.reinforce;
        foreach (GSLink link in mLink.Server.InWorld())
        {
            if (link != mLink && link.Role.world_tid == mRole.world_tid)
            {
                link.SendCmd(changed);
            }
        }
    }

    // The worn weapon of each role asked for, and its reinforce level, as others see him.
    private void SendEquipData(List<long> ids)
    {
        foreach (GSRole other in mLink.Store.FindRoles(ids))
        {
            GSItem weapon = other.equipment.Find(i => i.slot == (int)EQUIPMENT_SLOT.WEAPON);
            UEGSS2CEquipData data = Make<UEGSS2CEquipData>();
            data.idPlayer = other.id;
            data.weaponID = weapon == null ? 0u : (uint)weapon.tid;
            data.effectLvl = weapon == null ? 0 : weapon.reinforce;
            Send(data);
        }
    }
}
