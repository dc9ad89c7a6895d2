/*
 * Builds the client's game-server commands and sends them through one shared command cache. Most
 * senders fill a command object and pass it to the cache's Send. Send sends the command at once
 * only when nothing is queued and the session takes it; otherwise it appends the command, so
 * commands leave in the order they were given. The cache's Tick, fed elapsed milliseconds, retries
 * from the front and drops the whole queue once 10000 ms pass without a send. CmdSelectTarget and
 * CmdCaskSkill call SendNow directly, so they go out now or not at all.
 */
using System.Collections.Generic;
using LANRAREL.Common;
using UnityEngine;

/// <summary>
/// The commands that the client sends to the game server, each a UEGSC2S* command inside LineData.
/// A command is sent at once; one that cannot be sent yet waits in the command cache, which sends
/// it on a later Tick.
/// </summary>
public class UEC2SCmd
{
    /// <summary>
    /// One slot move of a sort as two ushort indexes (0 to 65535). Marshal writes src_index before
    /// dst_index and UnMarshal reads them in that order, so the two must change together or the
    /// indexes come back swapped.
    /// </summary>
    public class SortIvtrInfo
    {
        public ushort src_index;
        public ushort dst_index;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(src_index);
            os.marshal(dst_index);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            src_index = os.unmarshal_ushort();
            dst_index = os.unmarshal_ushort();
        }
    }

    /// <summary>
    /// One item move with byte slot indexes (0 to 255) and a ushort amount (0 to 65535), written
    /// and read as src, dst, then amount.
    /// </summary>
    public class MoveItemInfo
    {
        public byte src_index;
        public byte dst_index;
        public ushort amount;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(src_index);
            os.marshal(dst_index);
            os.marshal(amount);
        }

        /// <summary>
        /// Reads the fields in the order Marshal writes them; reordering one side alone shifts
        /// every field after it.
        /// </summary>
        public void UnMarshal(OctetsStreamLE os)
        {
            src_index = os.unmarshal_byte();
            dst_index = os.unmarshal_byte();
            amount = os.unmarshal_ushort();
        }
    }

    /// <summary>
    /// A first-in, first-out queue of commands the session could not take yet, with a timer for how
    /// long the queue has gone without a successful send.
    /// </summary>
    public class CmdCache
    {
        // A command that waits longer than this (milliseconds) is dropped.
        private const uint MAX_WAIT = 10000;

        /// <summary>
        /// The oldest command is at index 0; Tick always tries the front first, so one refused
        /// command holds back every command behind it.
        /// </summary>
        private readonly List<UEGSCmd> mCmds = new List<UEGSCmd>();
        /// <summary>
        /// Milliseconds added by Tick since the last successful queued send; it is reset to 0 when
        /// a send succeeds, when the queue is found empty, or when the queue is cleared.
        /// </summary>
        private uint mWait;

        /// <summary>
        /// The command goes out at once only when the queue is empty. With anything queued, the new
        /// command goes to the back even if the session could take it, so it never overtakes an
        /// older one. A missing session or a refused send also queues it.
        /// </summary>
        public void Send(UEGSCmd cmd)
        {
            if (mCmds.Count == 0 && SendNow(cmd))
            {
                return;
            }
            mCmds.Add(cmd);
        }

        /// <summary>
        /// Returns false when there is no session or SendGameData reports failure. It never touches
        /// the queue, so a caller that uses it alone gets no retry.
        /// </summary>
        public static bool SendNow(UEGSCmd cmd)
        {
            UESession session = UEGlobal.GetSession();
            return session != null && session.SendGameData(cmd);
        }

        /// <summary>
        /// Call with the milliseconds since the last call. Example with MAX_WAIT 10000 and a
        /// session that keeps refusing: ticks of 4000 ms give waits of 4000, 8000 and 12000, and
        /// the third tick clears the queue.
        /// </summary>
        public void Tick(uint reldeltime)
        {
            if (mCmds.Count == 0)
            {
                // Keeps an empty queue from carrying old wait time into the next command that gets
                // queued.
                mWait = 0;
                return;
            }
            // Sends from the front and stops at the first refusal, so order is kept; each success
            // restarts the wait.
            while (mCmds.Count > 0 && SendNow(mCmds[0]))
            {
                mCmds.RemoveAt(0);
                mWait = 0;
            }
            // Added after the sends, so even a tick that empties the queue leaves reldeltime here;
            // the next tick's empty check then resets it.
            mWait += reldeltime;
            if (mWait >= MAX_WAIT)
            {
                // Drops every queued command, not just the front one, and none of them is sent.
                mCmds.Clear();
                mWait = 0;
            }
        }

        /// <summary>
        /// Discards the queue without sending anything and resets the timer.
        /// </summary>
        public void RemoveAllCmds()
        {
            mCmds.Clear();
            mWait = 0;
        }
    }

    /// <summary>
    /// Static and shared by every sender, so commands queued by different senders keep one common
    /// order.
    /// </summary>
    private static readonly CmdCache mCmdCache = new CmdCache();

    /// <summary>
    /// The senders in this class never call Tick, so queued commands leave only when outside code
    /// ticks the cache obtained here.
    /// </summary>
    public static CmdCache GetCmdCache()
    {
        return mCmdCache;
    }

    /// <summary>
    /// A refused move is queued rather than lost. It may therefore reach the server late, after
    /// older queued commands, or be dropped by the 10000 ms limit.
    /// </summary>
    public static void CmdPlayerMove(Vector3 pos, Vector3 dir, uint use_time, float speed, ushort move_mode)
    {
        UEGSC2SPlayerMove cmd = new UEGSC2SPlayerMove();
        cmd.pos = pos;
        cmd.dir = dir;
        cmd.use_time = use_time;
        cmd.speed = speed;
        cmd.move_mode = move_mode;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// sample_index is sent as given; like most senders here, the command is queued when it cannot
    /// go out now.
    /// </summary>
    public static void CmdPathMoveCheckPoint(int sample_index)
    {
        UEGSC2SPathMoveCheckPoint cmd = new UEGSC2SPathMoveCheckPoint();
        cmd.sample_index = sample_index;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Uses SendNow, so the result says whether the command went out. A refused selection is not
    /// queued, and a sent one can reach the server ahead of commands still waiting in the cache.
    /// </summary>
    public static bool CmdSelectTarget(long id)
    {
        UEGSC2SSelectTarget cmd = new UEGSC2SSelectTarget();
        cmd.id = id;
        return CmdCache.SendNow(cmd);
    }

    /// <summary>
    /// Unlike CmdSelectTarget, this goes through the queue. With commands waiting, an unselect can
    /// therefore reach the server after a select that was made later.
    /// </summary>
    public static void CmdUnselect()
    {
        UEGSC2SUnselect cmd = new UEGSC2SUnselect();
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Like CmdSelectTarget, this bypasses the queue, so a cast never waits behind queued commands.
    /// </summary>
    public static int CmdCaskSkill(bool from_user, int skill_id, long target, Vector3 pos, Vector3 push_dir, bool ignore_inner_cnt, int qte_level)
    {
        UEGSC2SCastSkill cmd = new UEGSC2SCastSkill();
        cmd.from_user = from_user;
        cmd.skill_id = skill_id;
        cmd.target = target;
        cmd.pos = pos;
        cmd.push_dir = push_dir;
        cmd.ignore_inner_cnt = ignore_inner_cnt;
        cmd.qte_level = qte_level;
        // 1 when sent, 0 when it could not be; a cast is not kept for later.
        return CmdCache.SendNow(cmd) ? 1 : 0;
    }

    /// <summary>
    /// to_max and use_item are sent as given; a refused learn waits in the queue with the rest.
    /// </summary>
    public static void CmdLearnSkill(int skill_id, bool to_max, bool use_item)
    {
        UEGSC2SLearnSkill cmd = new UEGSC2SLearnSkill();
        cmd.skill_id = skill_id;
        cmd.to_max = to_max;
        cmd.use_item = use_item;
        mCmdCache.Send(cmd);
    }

    public static void CmdBatchLearnSkill()
    {
        UEGSC2SBatchLearnSkill cmd = new UEGSC2SBatchLearnSkill();
        mCmdCache.Send(cmd);
    }

    public static void CmdActivateRuneSkill(int skill_id, int rune_pos, int skill_type)
    {
        UEGSC2SActivateRuneSkill cmd = new UEGSC2SActivateRuneSkill();
        cmd.skill_id = skill_id;
        cmd.rune_pos = rune_pos;
        cmd.skill_type = skill_type;
        mCmdCache.Send(cmd);
    }

    public static void CmdGetAllData(bool detail_pack, bool detail_equip, bool detail_task)
    {
        UEGSC2SGetAllData cmd = new UEGSC2SGetAllData();
        cmd.detail_pack = detail_pack;
        cmd.detail_equip = detail_equip;
        cmd.detail_task = detail_task;
        mCmdCache.Send(cmd);
    }

    public static void CmdGetInventoryData(int pack)
    {
        UEGSC2SGetInventoryData cmd = new UEGSC2SGetInventoryData();
        cmd.pack = pack;
        mCmdCache.Send(cmd);
    }

    public static void CmdGetItemInfo(IVTR_TYPE pack, int slot)
    {
        UEGSC2SGetItemInfo cmd = new UEGSC2SGetItemInfo();
        cmd.pack = pack;
        cmd.slot = slot;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// The cids list is set on the command as given, so an empty list is passed on unchanged.
    /// </summary>
    public static void CmdGetElsePlayerEquip(List<long> cids)
    {
        UEGSC2SGetElsePlayerEquip cmd = new UEGSC2SGetElsePlayerEquip();
        cmd.cids = cids;
        mCmdCache.Send(cmd);
    }

    public static void CmdPlayerEquipDetail(long roleid)
    {
        UEGSC2SPlayerEquipDetail cmd = new UEGSC2SPlayerEquipDetail();
        cmd.roleid = roleid;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Each SortIvtrInfo in moves carries ushort indexes, which are written through its Marshal.
    /// </summary>
    public static void CmdSortInventory(IVTR_TYPE pack, List<UEC2SCmd.SortIvtrInfo> moves)
    {
        UEGSC2SSortInventory cmd = new UEGSC2SSortInventory();
        cmd.pack = pack;
        cmd.moves = moves;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// count is set from the argument, not from moves.Count, so the caller supplies both.
    /// </summary>
    public static void CmdMoveMultiItem(IVTR_TYPE pack, int count, List<UEC2SCmd.MoveItemInfo> moves)
    {
        UEGSC2SMoveMultiItem cmd = new UEGSC2SMoveMultiItem();
        cmd.pack = pack;
        cmd.count = count;
        cmd.moves = moves;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Source and destination packs are set separately, so a swap can go between two packs, with
    /// each slot taken in its own pack.
    /// </summary>
    public static void CmdSwapItem(IVTR_TYPE src_pack, IVTR_TYPE dst_pack, int src_slot, int dst_slot)
    {
        UEGSC2SSwapItem cmd = new UEGSC2SSwapItem();
        cmd.src_pack = src_pack;
        cmd.dst_pack = dst_pack;
        cmd.src_slot = src_slot;
        cmd.dst_slot = dst_slot;
        mCmdCache.Send(cmd);
    }

    public static void UEGSC2SReinforce(ushort slot, int tid)
    {
        UEGSC2SReinforce cmd = new UEGSC2SReinforce();
        cmd.slot = slot;
        cmd.tid = tid;
        mCmdCache.Send(cmd);
    }

    public static void RecastEquip(IVTR_TYPE pack, int slot, uint tid, bool use_light)
    {
        UEGSC2SRecastEquip cmd = new UEGSC2SRecastEquip();
        cmd.pack = pack;
        cmd.slot = slot;
        cmd.tid = tid;
        cmd.use_light = use_light;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Carries the same pack, slot and tid fields as RecastEquip, with accept in place of
    /// use_light.
    /// </summary>
    public static void ConfirmRecastEquip(IVTR_TYPE pack, int slot, uint tid, bool accept)
    {
        UEGSC2SConfirmRecastEquip cmd = new UEGSC2SConfirmRecastEquip();
        cmd.pack = pack;
        cmd.slot = slot;
        cmd.tid = tid;
        cmd.accept = accept;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// equip_index and gem_index are shorts (up to 32767), while slot_index is an int.
    /// </summary>
    public static void GemInlay(IVTR_TYPE pack, short equip_index, short gem_index, int slot_index)
    {
        UEGSC2SGemInlay cmd = new UEGSC2SGemInlay();
        cmd.pack = pack;
        cmd.equip_index = equip_index;
        cmd.gem_index = gem_index;
        cmd.slot_index = slot_index;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Here slot_index is a byte (0 to 255), unlike the int slot_index of GemInlay.
    /// </summary>
    public static void GemRemove(IVTR_TYPE pack, short equip_index, byte slot_index)
    {
        UEGSC2SGemRemove cmd = new UEGSC2SGemRemove();
        cmd.pack = pack;
        cmd.equip_index = equip_index;
        cmd.slot_index = slot_index;
        mCmdCache.Send(cmd);
    }

    public static void CmdWingSwitch(int wing_id, int op)
    {
        UEGSC2SWingSwitch cmd = new UEGSC2SWingSwitch();
        cmd.wing_id = wing_id;
        cmd.op = op;
        mCmdCache.Send(cmd);
    }

    public static void CmdWingOp(int op, int wing_id, int point_index)
    {
        UEGSC2SWingOp cmd = new UEGSC2SWingOp();
        cmd.op = op;
        cmd.wing_id = wing_id;
        cmd.point_index = point_index;
        mCmdCache.Send(cmd);
    }

    public static void HorcruxUnlock(uint horcrux_id)
    {
        UEGSC2SHorcruxUnlock cmd = new UEGSC2SHorcruxUnlock();
        cmd.horcrux_id = horcrux_id;
        mCmdCache.Send(cmd);
    }

    public static void HorcruxLatticeUnlockNode(int horcrux_id, int node_id)
    {
        UEGSC2SHorcruxLatticeUnlockNode cmd = new UEGSC2SHorcruxLatticeUnlockNode();
        cmd.horcrux_id = horcrux_id;
        cmd.node_id = node_id;
        mCmdCache.Send(cmd);
    }

    public static void HorcruxLatticeUpgradeNode(int horcrux_id, int node_id)
    {
        UEGSC2SHorcruxLatticeUpgradeNode cmd = new UEGSC2SHorcruxLatticeUpgradeNode();
        cmd.horcrux_id = horcrux_id;
        cmd.node_id = node_id;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Carries two locked edges, each given as an id with its color, besides the horcrux and node;
    /// all six ints are passed through as given.
    /// </summary>
    public static void HorcruxLatticeWashEdge(int horcrux_id, int node_id, int locked_edge_0_id, int locked_edge_0_color, int locked_edge_1_id, int locked_edge_1_color)
    {
        UEGSC2SHorcruxLatticeWashEdge cmd = new UEGSC2SHorcruxLatticeWashEdge();
        cmd.horcrux_id = horcrux_id;
        cmd.node_id = node_id;
        cmd.locked_edge_0_id = locked_edge_0_id;
        cmd.locked_edge_0_color = locked_edge_0_color;
        cmd.locked_edge_1_id = locked_edge_1_id;
        cmd.locked_edge_1_color = locked_edge_1_color;
        mCmdCache.Send(cmd);
    }

    public static void AwakeStar(int lucky_id)
    {
        UEGSC2SAwakeStar cmd = new UEGSC2SAwakeStar();
        cmd.lucky_id = lucky_id;
        mCmdCache.Send(cmd);
    }

    public static void GeneralGrowthOp(UECommonCultivateDef.OpType op, int storage_id, int cultivate_id)
    {
        UEGSC2SGeneralGrowthOp cmd = new UEGSC2SGeneralGrowthOp();
        cmd.op = op;
        cmd.storage_id = storage_id;
        cmd.cultivate_id = cultivate_id;
        mCmdCache.Send(cmd);
    }

    public static void CmdFastShopping(long item_id, int count)
    {
        UEGSC2SFastShopping cmd = new UEGSC2SFastShopping();
        cmd.item_id = item_id;
        cmd.count = count;
        mCmdCache.Send(cmd);
    }

    public static void Exchange(int store_id, int config_id)
    {
        UEGSC2SExchange cmd = new UEGSC2SExchange();
        cmd.store_id = store_id;
        cmd.config_id = config_id;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// type is a byte (0 to 255); count, sum and use_substitution are sent as given.
    /// </summary>
    public static void SendRedPacket(int count, int sum, byte type, bool use_substitution)
    {
        UEGSC2SSendRedPacket cmd = new UEGSC2SSendRedPacket();
        cmd.count = count;
        cmd.sum = sum;
        cmd.type = type;
        cmd.use_substitution = use_substitution;
        mCmdCache.Send(cmd);
    }

    // Takes the award of a welfare activity that is due (today's sign-in ...).
    public static void GetActivityAward(long tid)
    {
        UEGSC2SGetActivityAward cmd = new UEGSC2SGetActivityAward();
        cmd.tid = tid;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// The FUND_TYPE value goes out as its int, so renumbering that enum changes what the server
    /// receives.
    /// </summary>
    public static void LuckyDraw(UELottery.FUND_TYPE type)
    {
        UEGSC2SLuckyDraw cmd = new UEGSC2SLuckyDraw();
        cmd.fund_type = (int)type;
        mCmdCache.Send(cmd);
    }

    public static void ReceiveRedPacket(long packet_id)
    {
        UEGSC2SReceiveRedPacket cmd = new UEGSC2SReceiveRedPacket();
        cmd.packet_id = packet_id;
        mCmdCache.Send(cmd);
    }

    public static void UEGSC2SRessurect(int type)
    {
        UEGSC2SRessurect cmd = new UEGSC2SRessurect();
        cmd.type = type;
        mCmdCache.Send(cmd);
    }

    public static void CmdLeaveInstance()
    {
        UEGSC2SLeaveInstance cmd = new UEGSC2SLeaveInstance();
        mCmdCache.Send(cmd);
    }

    public static void ChaosMazeLeave()
    {
        UEGSC2SChaosMazeLeave cmd = new UEGSC2SChaosMazeLeave();
        mCmdCache.Send(cmd);
    }

    public static void CmdResetInstanceTimes(uint instance_id)
    {
        UEGSC2SResetInstanceTimes cmd = new UEGSC2SResetInstanceTimes();
        cmd.instance_id = instance_id;
        mCmdCache.Send(cmd);
    }

    public static void UEGSC2STaskNotify(uint type, uint task_id)
    {
        UEGSC2STaskNotify cmd = new UEGSC2STaskNotify();
        cmd.type = type;
        cmd.task_id = task_id;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// pack is a byte (0 to 255) and slot a ushort (0 to 65535), narrower than the int tid.
    /// </summary>
    public static void UseTaskDiceItem(int tid, byte pack, ushort slot)
    {
        UEGSC2SUseTaskDiceItem cmd = new UEGSC2SUseTaskDiceItem();
        cmd.tid = tid;
        cmd.pack = pack;
        cmd.slot = slot;
        mCmdCache.Send(cmd);
    }

    public static void PlayerPlaying()
    {
        UEGSC2SPlayerPlaying cmd = new UEGSC2SPlayerPlaying();
        mCmdCache.Send(cmd);
    }

    public static void CmdTimeCheck()
    {
        UEGSC2STimeCheck cmd = new UEGSC2STimeCheck();
        mCmdCache.Send(cmd);
    }

    public static void CmdClearFatigue()
    {
        UEGSC2SClearFatigue cmd = new UEGSC2SClearFatigue();
        mCmdCache.Send(cmd);
    }

    public static void CmdCureFriendPlayer(long cid)
    {
        UEGSC2SCureFriendPlayer cmd = new UEGSC2SCureFriendPlayer();
        cmd.cid = cid;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// task_id and task_id2 are both sent as given, alongside the matter id mid.
    /// </summary>
    public static void CmdGatherMatter(long mid, int task_id, int task_id2)
    {
        UEGSC2SGatherMatter cmd = new UEGSC2SGatherMatter();
        cmd.mid = mid;
        cmd.task_id = task_id;
        cmd.task_id2 = task_id2;
        mCmdCache.Send(cmd);
    }

    public static void CmdQueryPortraitInfo(long nid)
    {
        UEGSC2SQueryPortraitInfo cmd = new UEGSC2SQueryPortraitInfo();
        cmd.nid = nid;
        mCmdCache.Send(cmd);
    }

    public static void CmdDuelReply(long who, bool agree)
    {
        UEGSC2SDuelReply cmd = new UEGSC2SDuelReply();
        cmd.who = who;
        cmd.agree = agree;
        mCmdCache.Send(cmd);
    }

    public static void CmdBindPlayerInviteRe(long who, bool agree)
    {
        UEGSC2SBindPlayerInviteRe cmd = new UEGSC2SBindPlayerInviteRe();
        cmd.who = who;
        cmd.agree = agree;
        mCmdCache.Send(cmd);
    }

    public static void CmdBindPlayerCancel()
    {
        UEGSC2SBindPlayerCancel cmd = new UEGSC2SBindPlayerCancel();
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Unlike the bool replies above, result is an int that is passed through as given.
    /// </summary>
    public static void MountMultiInviteReply(long who, int result)
    {
        UEGSC2SMountMultiInviteReply cmd = new UEGSC2SMountMultiInviteReply();
        cmd.who = who;
        cmd.result = result;
        mCmdCache.Send(cmd);
    }

    public static void MountMultiApplyReply(long who, int result)
    {
        UEGSC2SMountMultiApplyReply cmd = new UEGSC2SMountMultiApplyReply();
        cmd.who = who;
        cmd.result = result;
        mCmdCache.Send(cmd);
    }

    public static void CmdMountRide(int ride, int mount_id)
    {
        UEGSC2SMountRide cmd = new UEGSC2SMountRide();
        cmd.ride = ride;
        cmd.mount_id = mount_id;
        mCmdCache.Send(cmd);
    }

    public static void CmdServantSummon(long tid, int location)
    {
        UEGSC2SServantSummon cmd = new UEGSC2SServantSummon();
        cmd.tid = tid;
        cmd.location = location;
        mCmdCache.Send(cmd);
    }

    public static void GetSacrificeData()
    {
        UEGSC2SGetSacrificeData cmd = new UEGSC2SGetSacrificeData();
        mCmdCache.Send(cmd);
    }

    public static void GetLeagueSkillItemInfo()
    {
        UEGSC2SGetLeagueSkillItemInfo cmd = new UEGSC2SGetLeagueSkillItemInfo();
        mCmdCache.Send(cmd);
    }

    public static void GainLeagueSkillItem()
    {
        UEGSC2SGainLeagueSkillItem cmd = new UEGSC2SGainLeagueSkillItem();
        mCmdCache.Send(cmd);
    }

    public static void EnterHome(long owner_id)
    {
        UEGSC2SEnterHome cmd = new UEGSC2SEnterHome();
        cmd.owner_id = owner_id;
        mCmdCache.Send(cmd);
    }

    public static void HomeKickOut()
    {
        UEGSC2SHomeKickOut cmd = new UEGSC2SHomeKickOut();
        mCmdCache.Send(cmd);
    }

    public static void HomeInventoryQuery()
    {
        UEGSC2SHomeInventoryQuery cmd = new UEGSC2SHomeInventoryQuery();
        mCmdCache.Send(cmd);
    }

    public static void HomeInteraction(int furnitureIndex, int interactionIndex)
    {
        UEGSC2SHomeInteraction cmd = new UEGSC2SHomeInteraction();
        cmd.furniture_index = furnitureIndex;
        cmd.interaction_index = interactionIndex;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Queues a command that has no fields to set.
    /// </summary>
    public static void BeginDecoration()
    {
        mCmdCache.Send(new UEGSC2SHomeBeginDecoration());
    }

    public static void BuyFurniture(List<UEGSC2SBuyFurniture.BuyInfo> list)
    {
        UEGSC2SBuyFurniture cmd = new UEGSC2SBuyFurniture();
        cmd.list = list;
        mCmdCache.Send(cmd);
    }

    public static void HomeInteractionEnd()
    {
        UEGSC2SHomeInteractionEnd cmd = new UEGSC2SHomeInteractionEnd();
        mCmdCache.Send(cmd);
    }

    public static void GetHouseInfo(int world_id, int house_id)
    {
        UEGSC2SGetHouseInfo cmd = new UEGSC2SGetHouseInfo();
        cmd.world_id = world_id;
        cmd.house_id = house_id;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Sends a whole list of placements as one command; PutFurniture also ends up here, with a
    /// one-item list.
    /// </summary>
    public static void PutFurnitureLst(List<UEGSC2SPutFurniture.PutFurniture> list)
    {
        UEGSC2SPutFurniture cmd = new UEGSC2SPutFurniture();
        cmd.list = list;
        mCmdCache.Send(cmd);
    }

    /// <summary>
    /// Wraps one placement in a one-item list for PutFurnitureLst, and put becomes statu: true
    /// gives 1 and false gives 0. For example, placing tid 5 at cell (3, 4) with dir 2 sends index,
    /// 3, 4, 2, statu 1 and tid 5.
    /// </summary>
    public static void PutFurniture(long index, int cellX, int cellZ, int dir, bool put, int tid)
    {
        UEGSC2SPutFurniture.PutFurniture info = new UEGSC2SPutFurniture.PutFurniture();
        info.index = index;
        info.cellX = cellX;
        info.cellZ = cellZ;
        info.dir = dir;
        info.statu = put ? 1 : 0;
        info.tid = tid;
        List<UEGSC2SPutFurniture.PutFurniture> list = new List<UEGSC2SPutFurniture.PutFurniture>();
        list.Add(info);
        PutFurnitureLst(list);
    }
}
