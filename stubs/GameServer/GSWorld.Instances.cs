// Stands in for the game server's world: dungeons and arenas entered (each at its entry, counted
// against its entries a day) and left, an arena's end, the role's mounts and servants, and duels and
// hugs.
using System.Collections.Generic;
using UnityEngine;

public partial class GSWorld
{
    private const byte WT_DUNGEON = 2;
    // The first world, where a role starts and comes back to.
    private const int HOME_WORLD = 1;

    // The role's entries to a dungeon today (counted in his vars, with the time of the last).
    private const string ENTRIES = "entries.";
    private const string ENTERED = "entered.";
    // The side that a role fights an arena on.
    private const byte ARENA_SIDE = 1;

    // When the arena the role is in ends, then when he leaves it (the server's time), 0 out of an
    // arena; its clock.
    private int mArenaEnd;
    private bool mArenaOver;
    // The seconds from an arena's result to the role's leaving it.
    private const int ARENA_LEAVE_DELAY = 10;
    // The seconds the arena counts down before its fight starts.
    private const int ARENA_COUNT_DOWN = 5;
    private System.Threading.Timer mArenaTimer;
    // Whether the arena's count-down has been sent: at its clock's first second, the host in it.
    private bool mArenaCounted;

    public const string DUEL = "duel";
    public const string HUG = "hug";
    // A duel's count-down before it starts, in seconds.
    private const int DUEL_DELAY = 3;

    // Who asked the role for a duel or a hug, and who hugs it.
    private GSRole mDuelAsker;
    private GSRole mHugAsker;
    private GSRole mHugger;
    // An accepted duel's prepare, counted down before it starts.
    private System.Threading.Timer mDuelTimer;

    private int Entries(int tid)
    {
        return Today(ENTERED + tid) ? Var(ENTRIES + tid) : 0;
    }

    // Whether the role has entries to the dungeon left today (its data's limit a day; none is no limit).
    public bool CanEnter(int tid)
    {
        int limit = mLink.Templates.DungeonValue(tid, "day_enter_limit");
        return limit == 0 || Entries(tid) < limit;
    }

    // The role goes into the dungeon's instance at its entry, counted; it comes back where it left.
    // An arena counts down at its clock's first second, the role in it (the client tells nothing of
    // a world it has entered), and ends when its time is up.
    public void EnterInstance(int tid, int instance)
    {
        if (mRole.dungeon_tid == 0)
        {
            mRole.return_pos = new float[] { mRole.x, mRole.y, mRole.z };
        }
        mRole.vars[ENTRIES + tid] = Entries(tid) + 1;
        mRole.vars[ENTERED + tid] = UETimeUtil.GetTime();
        mRole.dungeon_tid = tid;
        mRole.world_tid = instance;
        UEGSS2CInstanceCreateResult created = Make<UEGSS2CInstanceCreateResult>();
        created.who = mRole.id;
        created.tid = (uint)tid;
        Send(created);
        Goto(instance, mLink.Templates.EnterPos(tid));
        SendWorldStatus(WT_DUNGEON, tid);
        if (mLink.Templates.DungeonValue(tid, "type") == (int)UEDungeon.DUNGEON_TYPE.ARENA3V3)
        {
            mArenaEnd = mLink.Server.Now() + mLink.Templates.DungeonValue(tid, "last_seconds");
            mArenaCounted = false;
            mArenaTimer = new System.Threading.Timer(ArenaTick, null, 1000, 1000);
        }
    }

    // At the arena's end the role's side, alone in it, has won: he is told, and goes back a while
    // later.
    private void ArenaTick(object state)
    {
        lock (mLink.Store.SyncRoot)
        {
            if (mLink.Closed || mArenaEnd == 0)
            {
                mArenaTimer.Dispose();
                return;
            }
            if (!mArenaCounted)
            {
                mArenaCounted = true;
                UEGSS2CArenaStart start = Make<UEGSS2CArenaStart>();
                start.count_down = ARENA_COUNT_DOWN;
                Send(start);
            }
            if (mLink.Server.Now() < mArenaEnd)
            {
                return;
            }
            if (mArenaOver)
            {
                mArenaEnd = 0;
                mArenaOver = false;
                LeaveInstance();
                return;
            }
            mArenaOver = true;
            mArenaEnd += ARENA_LEAVE_DELAY;
            GSArenaFight fight = new GSArenaFight();
            fight.won = true;
            fight.old_rank = mLink.ArenaRank();
            fight.target = mLink.ArenaOpponent();
            mRole.arena_win++;
            mRole.arena_total++;
            fight.new_rank = mLink.ArenaRank();
            fight.time = mLink.Server.Now();
            mRole.arena_fights.Add(fight);
            mLink.Store.Save();
            UEGSS2CArenaResult result = Make<UEGSS2CArenaResult>();
            UEGSS2CArenaResult.Info side = new UEGSS2CArenaResult.Info();
            side.roleId = mRole.id;
            side.battle_faction = ARENA_SIDE;
            result.info = new UEGSS2CArenaResult.Info[] { side };
            result.win_faction = ARENA_SIDE;
            Send(result);
        }
    }

    private void LeaveInstance()
    {
        UEGSS2CInstanceLeaveTimeNotify leave = Make<UEGSS2CInstanceLeaveTimeNotify>();
        leave.countdown_time = 0;
        Send(leave);
        if (mRole.dungeon_tid == 0)
        {
            return;
        }
        mRole.dungeon_tid = 0;
        mRole.world_tid = HOME_WORLD;
        float[] pos = mRole.return_pos ?? new float[3];
        Goto(HOME_WORLD, new Vector3(pos[0], pos[1], pos[2]));
        SendWorldStatus(WT_NON_INS, 0);
    }

    private void Goto(int instance, Vector3 pos)
    {
        mRole.x = pos.x;
        mRole.y = pos.y;
        mRole.z = pos.z;
        UEGSS2CNotifyHostPos go = Make<UEGSS2CNotifyHostPos>();
        go.inst_id = instance;
        go.pos = pos;
        Send(go);
    }

    // What the client is told of the role's instance parts with the rest of its data.
    private void SendInstancesData()
    {
        SendMounts();
        SendServants();
        SendFightValue();
    }

    // The role's servants at level 1, and those standing in the summon places.
    private void SendServants()
    {
        UEGSS2CServantData data = Make<UEGSS2CServantData>();
        data.summon_location_num = mRole.summon_places;
        data.servant_count = mRole.servants.Count;
        data.servant = mRole.servants.ConvertAll(tid =>
        {
            InfoServant s = new InfoServant();
            s.tid = (uint)tid;
            s.level = 1;
            s.skill_point = new InfoServant.SkillPoint[0];
            s.servant_equips = new int[UEHostServant.EQUIP_SLOT_NUM];
            return s;
        }).ToArray();
        data.active_shape = new long[0];
        data.summon_count = mRole.summoned.Count;
        data.summon_info = new List<KeyValuePair<int, int>>(mRole.summoned).ConvertAll(place =>
        {
            UEGSS2CServantData.SummonInfo summon = new UEGSS2CServantData.SummonInfo();
            summon.tid = place.Value;
            summon.location = place.Key;
            return summon;
        }).ToArray();
        Send(data);
    }

    // The role's mounts, the one it calls out first.
    private void SendMounts()
    {
        UEGSS2CMountInfo info = Make<UEGSS2CMountInfo>();
        info.mounts = mRole.mounts.ConvertAll(tid =>
        {
            UEGSS2CMountInfo.Mount m = new UEGSS2CMountInfo.Mount();
            m.tid = tid;
            m.level = 1;
            m.stars = new int[0];
            m.equips = new int[0];
            return m;
        }).ToArray();
        info.switch_tid = mRole.mounts.Count > 0 ? mRole.mounts[0] : 0;
        Send(info);
    }

    // A mount the role has is ridden; getting off leaves the one ridden.
    private void MountRide(UEGSC2SMountRide op)
    {
        if (op.ride == 1 && !mRole.mounts.Contains(op.mount_id))
        {
            return;
        }
        mRole.riding = op.ride == 1 ? op.mount_id : 0;
        UEGSS2CMountRide re = Make<UEGSS2CMountRide>();
        re.tid = mRole.id;
        re.type = op.ride == 1 ? 1 : 0;
        re.mountID = mRole.riding;
        Send(re);
    }

    // The asker and the role (the asker in the world) come into each other's sight, and the role
    // is asked.
    public void AskedBy(string kind, GSRole asker)
    {
        UEGSS2CPlayerInfo info = Make<UEGSS2CPlayerInfo>();
        info.info = new InfoPlayer();
        info.info.cid = asker.id;
        info.info.level = asker.level;
        info.info.profession = asker.prof;
        info.info.pos = new Vector3(mRole.x + 1, mRole.y, mRole.z);
        Send(info);
        GSLink askerLink = mLink.Server.FindLink(asker.id);
        if (askerLink != null)
        {
            info.info.cid = mRole.id;
            info.info.level = mRole.level;
            info.info.profession = mRole.prof;
            info.info.pos = new Vector3(asker.x + 1, asker.y, asker.z);
            askerLink.SendCmd(info);
        }
        if (kind == DUEL)
        {
            mDuelAsker = asker;
            UEGSS2CDuelRecvRequest ask = Make<UEGSS2CDuelRecvRequest>();
            ask.player_id = asker.id;
            Send(ask);
        }
        else
        {
            mHugAsker = asker;
            UEGSS2CPlayerBindInvite ask = Make<UEGSS2CPlayerBindInvite>();
            ask.inviter = asker.id;
            Send(ask);
        }
    }

    // Who asked what the role answers: null, the question ended, when it was refused; null too,
    // the question still open, when it was not his.
    private static GSRole Answered(ref GSRole asker, long who, bool agree)
    {
        GSRole answered = asker;
        if (answered == null || answered.id != who)
        {
            return null;
        }
        asker = null;
        return agree ? answered : null;
    }

    // An accepted duel counts down for both fighters, then starts and ends at once (DuelStart).
    // The asker in the world hears a refusal.
    private void DuelReply(UEGSC2SDuelReply op)
    {
        GSRole asked = mDuelAsker;
        GSRole asker = Answered(ref mDuelAsker, op.who, op.agree);
        GSLink askerLink = asked == null ? null : mLink.Server.FindLink(asked.id);
        if (asker == null && mDuelAsker == null && askerLink != null)
        {
            UEGSS2CDuelRejectRequest reject = Make<UEGSS2CDuelRejectRequest>();
            reject.player_id = mRole.id;
            askerLink.SendCmd(reject);
        }
        if (asker == null)
        {
            return;
        }
        UEGSS2CDuelPrepare prepare = Make<UEGSS2CDuelPrepare>();
        prepare.player_id = asker.id;
        prepare.delay = DUEL_DELAY;
        Send(prepare);
        if (askerLink != null)
        {
            prepare.player_id = mRole.id;
            askerLink.SendCmd(prepare);
        }
        mDuelTimer = new System.Threading.Timer(DuelStart, asker, DUEL_DELAY * 1000, System.Threading.Timeout.Infinite);
    }

    // The prepare is over: the duel starts and ends for both fighters, the higher level wins, the
    // same level is a draw.
    private void DuelStart(object state)
    {
        lock (mLink.Store.SyncRoot)
        {
            mDuelTimer.Dispose();
            if (mLink.Closed)
            {
                return;
            }
            GSRole asker = (GSRole)state;
            UEGSS2CDuelStart start = Make<UEGSS2CDuelStart>();
            start.player_id = asker.id;
            Send(start);
            UEGSS2CDuelResult result = Make<UEGSS2CDuelResult>();
            result.result = asker.level == mRole.level ? 0 : 1;
            result.player_id_1 = asker.level > mRole.level ? asker.id : mRole.id;
            result.player_id_2 = asker.level > mRole.level ? mRole.id : asker.id;
            Send(result);
            GSLink askerLink = mLink.Server.FindLink(asker.id);
            if (askerLink != null)
            {
                start.player_id = mRole.id;
                askerLink.SendCmd(start);
                askerLink.SendCmd(result);
            }
        }
    }

    // An accepted hug binds the asker (who carries) and the role, both told; the asker in the
    // world hears a refusal.
    private void BindInviteRe(UEGSC2SBindPlayerInviteRe op)
    {
        GSRole asked = mHugAsker;
        GSRole asker = Answered(ref mHugAsker, op.who, op.agree);
        GSLink askerLink = asked == null ? null : mLink.Server.FindLink(asked.id);
        if (asker == null && mHugAsker == null && askerLink != null)
        {
            UEGSS2CPlayerBindInviteRe refused = Make<UEGSS2CPlayerBindInviteRe>();
            refused.invitee = mRole.id;
            refused.param = 1;
            askerLink.SendCmd(refused);
        }
        if (asker == null)
        {
            return;
        }
        mHugger = asker;
        UEGSS2CPlayerBindStart start = Make<UEGSS2CPlayerBindStart>();
        start.mover = asker.id;
        start.follower = mRole.id;
        Send(start);
        if (askerLink != null)
        {
            askerLink.SendCmd(start);
        }
    }

    private void BindCancel()
    {
        if (mHugger == null)
        {
            return;
        }
        GSLink huggerLink = mLink.Server.FindLink(mHugger.id);
        mHugger = null;
        UEGSS2CPlayerBindStop stop = Make<UEGSS2CPlayerBindStop>();
        stop.who = mRole.id;
        Send(stop);
        if (huggerLink != null)
        {
            huggerLink.SendCmd(stop);
        }
    }
}
