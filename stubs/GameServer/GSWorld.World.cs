// Stands in for the game server's world around the role: the host's speed and the walk he is kept
// at, and the NPCs, monsters and mines that his scene's data places.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelraVex;
using UnityEngine;

public partial class GSWorld
{
    // Units per second, on foot and mounted.
    private const float RUN_SPEED = 5f;
    private const float MOUNT_SPEED = 8f;
    private const int ID_KIND_SHIFT = 56;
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
    }

    private readonly Dictionary<long, GSSpawn> mSpawns = new Dictionary<long, GSSpawn>();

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
            n.name = string.Empty;
            n.strong_factor = 1.0f;
            n.faction = s.monster ? MONSTER_FACTION : 0;
            npcs.Add(n);
        }
        UEGSS2CNPCInfoList npcList = Make<UEGSS2CNPCInfoList>();
        npcList.count = (ulong)npcs.Count;
        npcList.infoList = npcs.ToArray();
        Send(npcList);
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
}
