// Stands in for the game server's world: the commands of an entered role, answered from its state.
using System;
using System.Collections.Generic;
using System.Reflection;
using LANRAREL;
using LANRAREL.Common;
using UnityEngine;

public partial class GSWorld
{
    private static Dictionary<ushort, Type> sC2S;
    private static Dictionary<Type, ushort> sS2C;
    private static readonly object sLock = new object();

    private const byte WT_NON_INS = 6;
    private const long MONEY_CAPACITY = 2000000000L;
    private const int EQUIP_SIZE = 16;
    // UEHostHorcruxLattice's operations: 1 unlocks a node, 2 upgrades it, 3 washes an edge.
    private const int LATTICE_UNLOCK = 1;
    private const int LATTICE_UPGRADE = 2;
    private const int LATTICE_WASH = 3;

    private readonly GSLink mLink;
    private readonly GSRole mRole;
    private long mTarget;

    public GSWorld(GSLink link, GSRole role)
    {
        mLink = link;
        mRole = role;
        BuildMaps();
    }

    // The client's commands by CMD_ID; the server's by the id CreateS2CCmd gives them for.
    private static void BuildMaps()
    {
        lock (sLock)
        {
            if (sC2S != null)
            {
                return;
            }
            sC2S = new Dictionary<ushort, Type>();
            foreach (Type t in typeof(UEGSCmd).Assembly.GetTypes())
            {
                FieldInfo f = t.GetField("CMD_ID", BindingFlags.Public | BindingFlags.Static);
                if (t.IsSubclassOf(typeof(UEGSCmd)) && f != null)
                {
                    sC2S[(ushort)f.GetValue(null)] = t;
                }
            }
            sS2C = new Dictionary<Type, ushort>();
            for (int id = 0; id <= ushort.MaxValue; id++)
            {
                UEGSCmd cmd = UEGSCmd.CreateS2CCmd((ushort)id);
                if (cmd != null && !sS2C.ContainsKey(cmd.GetType()) && cmd.GetType() != typeof(UEGSCmd))
                {
                    sS2C[cmd.GetType()] = (ushort)id;
                }
            }
        }
    }

    public static T Make<T>() where T : UEGSCmd
    {
        BuildMaps();
        return (T)UEGSCmd.CreateS2CCmd(sS2C[typeof(T)]);
    }

    public void OnCommand(OctetsStreamLE data)
    {
        data.position(0);
        ushort id = data.unmarshal_ushort();
        Type t;
        if (!sC2S.TryGetValue(id, out t))
        {
            Console.WriteLine("GameServer: command " + id + " skipped");
            return;
        }
        UEGSCmd cmd = (UEGSCmd)Activator.CreateInstance(t);
        data.position(0);
        cmd.UnMarshal(data);
        Handle(cmd);
    }

    private void Send(UEGSCmd cmd)
    {
        mLink.SendCmd(cmd);
    }

    public void SendSelfInfo()
    {
        UEGSS2CSelfInfo info = Make<UEGSS2CSelfInfo>();
        info.cid = mRole.id;
        info.level = mRole.level;
        info.prof = mRole.prof;
        info.branch = mRole.branch;
        info.exp = mRole.exp;
        info.faction = PLAYER_FACTION;
        info.pos = new Vector3(mRole.x, mRole.y, mRole.z);
        info.infoState = new UEGSS2CSelfInfo.InfoState();
        info.infoState.wingId = (uint)mRole.wing;
        Send(info);

        // The world's kind: the stand-in's worlds are no instances (WT_NON_INS, no dungeon
        // template), and the client builds its main UI on this command.
        SendWorldStatus(WT_NON_INS, 0);
    }

    // The world's kind, and the dungeon template of an instance.
    private void SendWorldStatus(byte type, int tid)
    {
        UEGSS2CWorldStatus world = Make<UEGSS2CWorldStatus>();
        world.worldType = type;
        world.param1 = tid;
        Send(world);
    }

    private void Handle(UEGSCmd cmd)
    {
        if (cmd is UEGSC2SGetAllData)
        {
            SendAllData();
            EnterSight();
            SendInstancesData();
            SendWelfareData();
            SendHouses();
        }
        else if (cmd is UEGSC2SGetInventoryData)
        {
            SendPack(((UEGSC2SGetInventoryData)cmd).pack);
        }
        else if (cmd is UEGSC2SGetSacrificeData)
        {
            // The stand-in keeps no altars, so there are none and no help given today.
            Send(Make<UEGSS2CSacrifiteData>());
        }
        else if (cmd is UEGSC2SGetLeagueSkillItemInfo)
        {
            SendLeagueAward();
        }
        else if (cmd is UEGSC2SGainLeagueSkillItem)
        {
            GainLeagueAward();
        }
        else if (cmd is UEGSC2SPlayerMove)
        {
            UEGSC2SPlayerMove move = (UEGSC2SPlayerMove)cmd;
            mRole.x = move.pos.x;
            mRole.y = move.pos.y;
            mRole.z = move.pos.z;
        }
        else if (cmd is UEGSC2SSelectTarget)
        {
            mTarget = ((UEGSC2SSelectTarget)cmd).id;
            UEGSS2CSelectTarget re = Make<UEGSS2CSelectTarget>();
            re.idTarget = mTarget;
            Send(re);
        }
        else if (cmd is UEGSC2SUnselect)
        {
            mTarget = 0;
            Send(Make<UEGSS2CUnselect>());
        }
        else if (cmd is UEGSC2SCastSkill)
        {
            CastSkill((UEGSC2SCastSkill)cmd);
        }
        else if (cmd is UEGSC2SLearnSkill)
        {
            LearnSkill(((UEGSC2SLearnSkill)cmd).skill_id);
        }
        else if (cmd is UEGSC2SBatchLearnSkill)
        {
            BatchLearnSkill();
        }
        else if (cmd is UEGSC2SSortInventory)
        {
            SortInventory((UEGSC2SSortInventory)cmd);
        }
        else if (cmd is UEGSC2SMoveMultiItem)
        {
            MoveMultiItem((UEGSC2SMoveMultiItem)cmd);
        }
        else if (cmd is UEGSC2SSwapItem)
        {
            SwapItem((UEGSC2SSwapItem)cmd);
        }
        else if (cmd is UEGSC2SReinforce)
        {
            Reinforce((UEGSC2SReinforce)cmd);
        }
        else if (cmd is UEGSC2SRecastEquip)
        {
            RecastEquip((UEGSC2SRecastEquip)cmd);
        }
        else if (cmd is UEGSC2SConfirmRecastEquip)
        {
            ConfirmRecastEquip((UEGSC2SConfirmRecastEquip)cmd);
        }
        else if (cmd is UEGSC2SGemInlay)
        {
            GemInlay((UEGSC2SGemInlay)cmd);
        }
        else if (cmd is UEGSC2SGemRemove)
        {
            GemRemove((UEGSC2SGemRemove)cmd);
        }
        else if (cmd is UEGSC2SWingSwitch)
        {
            SwitchWing(((UEGSC2SWingSwitch)cmd).wing_id);
        }
        else if (cmd is UEGSC2SWingOp)
        {
            WingOp((UEGSC2SWingOp)cmd);
        }
        else if (cmd is UEGSC2SHorcruxUnlock)
        {
            uint horcrux = ((UEGSC2SHorcruxUnlock)cmd).horcrux_id;
            if (!mRole.horcruxes.Contains(horcrux))
            {
                mRole.horcruxes.Add(horcrux);
            }
            // The horcrux's level comes first, so the unlock shows it.
            SendHorcruxInfo();
            UEGSS2CHorcruxUnlockRe re = Make<UEGSS2CHorcruxUnlockRe>();
            re.horcruxId = (int)horcrux;
            Send(re);
        }
        else if (cmd is UEGSC2SHorcruxLatticeUnlockNode)
        {
            UEGSC2SHorcruxLatticeUnlockNode op = (UEGSC2SHorcruxLatticeUnlockNode)cmd;
            Lattice(LATTICE_UNLOCK, op.horcrux_id, op.node_id);
        }
        else if (cmd is UEGSC2SHorcruxLatticeUpgradeNode)
        {
            UEGSC2SHorcruxLatticeUpgradeNode op = (UEGSC2SHorcruxLatticeUpgradeNode)cmd;
            Lattice(LATTICE_UPGRADE, op.horcrux_id, op.node_id);
        }
        else if (cmd is UEGSC2SHorcruxLatticeWashEdge)
        {
            UEGSC2SHorcruxLatticeWashEdge op = (UEGSC2SHorcruxLatticeWashEdge)cmd;
            Lattice(LATTICE_WASH, op.horcrux_id, op.node_id, op.locked_edge_0_id, op.locked_edge_1_id);
        }
        else if (cmd is UEGSC2SAwakeStar)
        {
            AwakeStar(((UEGSC2SAwakeStar)cmd).lucky_id);
        }
        else if (cmd is UEGSC2SGeneralGrowthOp)
        {
            GrowthOp((UEGSC2SGeneralGrowthOp)cmd);
        }
        else if (cmd is UEGSC2SFastShopping)
        {
            FastShopping((UEGSC2SFastShopping)cmd);
        }
        else if (cmd is UEGSC2SExchange)
        {
            Exchange((UEGSC2SExchange)cmd);
        }
        else if (cmd is UEGSC2SSendRedPacket)
        {
            SendRedPacket((UEGSC2SSendRedPacket)cmd);
        }
        else if (cmd is UEGSC2SReceiveRedPacket)
        {
            long packet = ((UEGSC2SReceiveRedPacket)cmd).packet_id;
            int share = mLink.Store.TakeRedPacketShare(packet, mRole);
            GSRedPacket taken = mLink.Store.FindRedPacket(packet);
            UEGSS2CReceiveRedPacket_Re re = Make<UEGSS2CReceiveRedPacket_Re>();
            re.packet_id = packet;
            // A packet whose shares are all taken gives nothing; one that is gone is refused.
            re.retcode = share > 0 || (taken != null && taken.count_left <= 0) ? (int)GS_ERROR.ERR_SUCCESS : (int)GS_ERROR.ERR_REDPACKET_EXPIRE;
            re.received_amout = share;
            mRole.money += share;
            Send(re);
            if (share > 0)
            {
                SendMoney();
            }
        }
        else if (cmd is UEGSC2SLeaveInstance)
        {
            LeaveInstance();
        }
        else if (cmd is UEGSC2SRessurect)
        {
            Revive(((UEGSC2SRessurect)cmd).type);
        }
        else if (cmd is UEGSC2SGetElsePlayerEquip)
        {
            SendEquipData(((UEGSC2SGetElsePlayerEquip)cmd).cids);
        }
        else if (cmd is UEGSC2STaskNotify)
        {
            TaskNotify((UEGSC2STaskNotify)cmd);
        }
        else if (cmd is UEGSC2SActivateRuneSkill)
        {
            ActivateRuneSkill((UEGSC2SActivateRuneSkill)cmd);
        }
        else if (cmd is UEGSC2SUseTaskDiceItem)
        {
            UseTaskDiceItem((UEGSC2SUseTaskDiceItem)cmd);
        }
        else if (cmd is UEGSC2SResetInstanceTimes)
        {
            ResetInstanceTimes(((UEGSC2SResetInstanceTimes)cmd).instance_id);
        }
        else if (cmd is UEGSC2SMountRide)
        {
            MountRide((UEGSC2SMountRide)cmd);
        }
        else if (cmd is UEGSC2SServantSummon)
        {
            ServantSummon((UEGSC2SServantSummon)cmd);
        }
        else if (cmd is UEGSC2SDuelReply)
        {
            DuelReply((UEGSC2SDuelReply)cmd);
        }
        else if (cmd is UEGSC2SBindPlayerInviteRe)
        {
            BindInviteRe((UEGSC2SBindPlayerInviteRe)cmd);
        }
        else if (cmd is UEGSC2SBindPlayerCancel)
        {
            BindCancel();
        }
        else if (cmd is UEGSC2SGetActivityAward)
        {
            GetActivityAward((UEGSC2SGetActivityAward)cmd);
        }
        else if (cmd is UEGSC2SLuckyDraw)
        {
            LuckyDraw((UEGSC2SLuckyDraw)cmd);
        }
        else if (cmd is UEGSC2SGatherMatter)
        {
            Gather(((UEGSC2SGatherMatter)cmd).mid);
        }
        else if (cmd is UEGSC2SCureFriendPlayer)
        {
            Cure(((UEGSC2SCureFriendPlayer)cmd).cid);
        }
        else if (cmd is UEGSC2SPlayerEquipDetail)
        {
            ObserveRole(((UEGSC2SPlayerEquipDetail)cmd).roleid);
        }
        else if (cmd is UEGSC2SEnterHome)
        {
            EnterHome(((UEGSC2SEnterHome)cmd).owner_id);
        }
        else if (cmd is UEGSC2SPutFurniture)
        {
            PutFurniture((UEGSC2SPutFurniture)cmd);
        }
        else if (cmd is UEGSC2SHomeInventoryQuery)
        {
            Send(Make<UEGSS2CHomeInvertoryQueryRe>());
        }
        else if (cmd is UEGSC2SHomeInteraction)
        {
            HomeInteraction((UEGSC2SHomeInteraction)cmd);
        }
        else if (cmd is UEGSC2SHomeInteractionEnd)
        {
            HomeInteractionEnd();
        }
        else if (cmd is UEGSC2SHomeBeginDecoration)
        {
            BeginDecoration();
        }
        else if (cmd is UEGSC2SBuyFurniture)
        {
            BuyFurniture((UEGSC2SBuyFurniture)cmd);
        }
        else
        {
            Console.WriteLine("GameServer: " + cmd.GetType().Name + " has no answer");
        }
        SendFightValue();
        mLink.Store.Save();
    }

    // A count kept in the role's vars; 0 until it is first set.
    private int Var(string name)
    {
        int v;
        mRole.vars.TryGetValue(name, out v);
        return v;
    }

    private int Bump(string name)
    {
        int v = Var(name) + 1;
        mRole.vars[name] = v;
        return v;
    }

    private List<GSItem> Pack(int location)
    {
        if (location == (int)IVTR_TYPE.IVTR_EQUIPMENT)
        {
            return mRole.equipment;
        }
        if (location == (int)IVTR_TYPE.IVTR_EQUIP_PACK)
        {
            return mRole.equip_pack;
        }
        if (location == (int)IVTR_TYPE.IVTR_NORMAL_PACK)
        {
            return mRole.pack;
        }
        List<GSItem> pack;
        if (!mRole.other_packs.TryGetValue(location, out pack))
        {
            pack = new List<GSItem>();
            mRole.other_packs[location] = pack;
        }
        return pack;
    }

    private GSItem At(List<GSItem> pack, int slot)
    {
        return pack.Find(i => i.slot == slot);
    }

    private void AddItem(int tid, int count)
    {
        GSItem same = mRole.pack.Find(i => i.tid == tid);
        if (same != null)
        {
            same.count += count;
            return;
        }
        for (int slot = 0; slot < mRole.pack_size; slot++)
        {
            if (At(mRole.pack, slot) == null)
            {
                GSItem item = new GSItem();
                item.slot = slot;
                item.tid = tid;
                item.count = count;
                mRole.pack.Add(item);
                return;
            }
        }
    }

    private static int CountItem(List<GSItem> pack, int tid)
    {
        int count = 0;
        foreach (GSItem item in pack.FindAll(i => i.tid == tid))
        {
            count += item.count;
        }
        return count;
    }

    // Takes count of tid from the pack's stacks; false, taking nothing, when the pack has fewer.
    private bool TakeItem(int tid, int count = 1)
    {
        if (CountItem(mRole.pack, tid) < count)
        {
            return false;
        }
        foreach (GSItem item in mRole.pack.FindAll(i => i.tid == tid))
        {
            int take = Math.Min(count, item.count);
            item.count -= take;
            count -= take;
            if (item.count == 0)
            {
                mRole.pack.Remove(item);
            }
        }
        return true;
    }

    // The pack's items as UEInventory.ResetItems reads them: slot, tid, expire, count, state, and
    // with the detail an equipment's dynamic data (UEIvtrEquipDynaData), other items none.
    private byte[] Content(List<GSItem> items, bool detail)
    {
        OctetsStream os = new OctetsStream();
        foreach (GSItem item in items)
        {
            os.marshal(item.slot);
            os.marshal((uint)item.tid);
            os.marshal(0u);
            os.marshal(item.count);
            os.marshal(0u);
            if (detail)
            {
                os.marshal(mLink.Templates.IsEquipment(item.tid) ? EquipDetail(item) : new Octets());
            }
        }
        return Bytes(os);
    }

    public static byte[] Bytes(Octets o)
    {
        byte[] b = new byte[o.size()];
        Buffer.BlockCopy(o.array(), 0, b, 0, b.Length);
        return b;
    }

    // Reinforce level, addon, ratios, a waiting recast and gems as kept; the rest as a new
    // equipment has it.
    private Octets EquipDetail(GSItem item)
    {
        OctetsStream os = new OctetsStream();
        os.marshal(item.reinforce);
        os.marshal(0);
        os.marshal(0);
        os.marshal(item.addon);
        os.marshal(item.recast_addon);
        os.marshal(false);
        for (int i = 0; i < 6; i++)
        {
            os.marshal(item.ratio != null ? item.ratio[i] : 1.0f);
        }
        os.marshal(item.recast_ratio != null);
        for (int i = 0; item.recast_ratio != null && i < 6; i++)
        {
            os.marshal(item.recast_ratio[i]);
        }
        os.marshal(0);
        os.marshal(0);
        int slots = mLink.Templates.GemSlots(item.tid);
        os.marshal(slots);
        os.marshal(slots);
        for (int i = 0; i < slots; i++)
        {
            os.marshal(item.gems != null && i < item.gems.Length ? (uint)item.gems[i] : 0u);
        }
        // The advance (level 1, no train, no stars) and no soul.
        os.marshal(1);
        os.marshal(0u);
        os.marshal(0);
        os.marshal(0);
        os.marshal(false);
        return os;
    }

    private void SendPack()
    {
        SendPack((int)IVTR_TYPE.IVTR_NORMAL_PACK);
    }

    // A pack is always sent with its items' detail, so equipment keeps its reinforce and gems.
    private void SendPack(int location)
    {
        UEGSS2CSelfInventoryDetailData data = Make<UEGSS2CSelfInventoryDetailData>();
        data.location = location;
        data.inv_size = location == (int)IVTR_TYPE.IVTR_EQUIPMENT ? EQUIP_SIZE : mRole.pack_size;
        data.content = Content(Pack(location), true);
        Send(data);
    }

    public void SendMoney()
    {
        UEGSS2CGetHostMoney money = Make<UEGSS2CGetHostMoney>();
        money.amount = mRole.money;
        money.capacity = MONEY_CAPACITY;
        Send(money);
    }

    private void SendAllData()
    {
        SendPack((int)IVTR_TYPE.IVTR_NORMAL_PACK);
        SendPack((int)IVTR_TYPE.IVTR_EQUIPMENT);
        SendPack((int)IVTR_TYPE.IVTR_EQUIP_PACK);
        SendMoney();
        SendCoolTimes();
        SendWingInfo();
        SendHorcruxInfo();
        SendLatticeInfo();
        SendGrowthInfo();
        SendAwakeInfo();

        UEGSS2CHostSkillData skills = Make<UEGSS2CHostSkillData>();
        List<UEGSS2CHostSkillData.SkillData> list = new List<UEGSS2CHostSkillData.SkillData>();
        foreach (KeyValuePair<int, int> s in mRole.skills)
        {
            UEGSS2CHostSkillData.SkillData d = new UEGSS2CHostSkillData.SkillData();
            d.idSkill = s.Key;
            d.level = s.Value;
            list.Add(d);
        }
        skills.skillData = list.ToArray();
        Send(skills);
        SendActiveRunes();

        SendCash();
        SendTaskList();
        SendHostProps();

        // The skin data is the last part of the host's data (On_GSCmd_Player_Skin_Data).
        Send(Make<UEGSS2CPlayerSkinData>());
    }

    // Only a learned skill is cast.
    private void CastSkill(UEGSC2SCastSkill cast)
    {
        UEGSS2CObjPerformSkill re = Make<UEGSS2CObjPerformSkill>();
        re.who = mRole.id;
        re.target = cast.target;
        re.skill = cast.skill_id;
        int level;
        if (!mRole.skills.TryGetValue(cast.skill_id, out level) || level <= 0)
        {
            UEGSS2CSkillCastError err = Make<UEGSS2CSkillCastError>();
            err.reason = (int)ERROR_CAST_SKILL.REASON_NOT_LEARNED;
            err.idSkill = cast.skill_id;
            Send(err);
            return;
        }
        re.level = level;
        re.actParam = new float[0];
        re.has_performpos = 1;
        re.perform_pos = cast.pos;
        Send(re);
        Strike(cast);
    }

    // The packet's amount comes out of the sender's money.
    private void SendRedPacket(UEGSC2SSendRedPacket op)
    {
        UEGSS2CSendRedPacket_Re re = Make<UEGSS2CSendRedPacket_Re>();
        re.type = op.type;
        if (op.count <= 0 || op.sum < op.count || mRole.money < op.sum)
        {
            re.retcode = op.count > 0 && op.sum >= op.count ? (int)GS_ERROR.ERR_MONEY_NOT_ENOUGH : (int)GS_ERROR.ERR_FATAL_ERR;
        }
        else
        {
            mRole.money -= op.sum;
            GSRedPacket packet = mLink.Store.NewRedPacket(mRole, op.type, op.sum, op.count);
            re.retcode = (int)GS_ERROR.ERR_SUCCESS;
            re.send_amout = op.sum;
            Send(re);
            SendMoney();
            // Everyone in the world hears of it on the channel of its kind (world 1, guild 4).
            RefreshRedPacket notice = new RefreshRedPacket();
            notice.channel = (byte)(op.type == (byte)RedPacketType.League ? 4 : 1);
            notice.packet_brief = packet.Brief();
            mLink.Server.Broadcast(notice);
            return;
        }
        Send(re);
    }

    private void SortInventory(UEGSC2SSortInventory sort)
    {
        List<GSItem> pack = Pack((int)sort.pack);
        List<UEGSS2CSortInventory.Req> done = new List<UEGSS2CSortInventory.Req>();
        // All moves read the slots as they were before sorting.
        Dictionary<GSItem, int> to = new Dictionary<GSItem, int>();
        foreach (UEC2SCmd.SortIvtrInfo move in sort.moves)
        {
            GSItem item = At(pack, move.src_index);
            if (item != null)
            {
                to[item] = move.dst_index;
                UEGSS2CSortInventory.Req req = new UEGSS2CSortInventory.Req();
                req.srcIndex = move.src_index;
                req.dstIndex = move.dst_index;
                done.Add(req);
            }
        }
        // A sort that would leave two items in one slot (the client sorted a layout that is no
        // longer ours) is refused whole.
        HashSet<int> taken = new HashSet<int>();
        foreach (GSItem item in pack)
        {
            int slot;
            if (!taken.Add(to.TryGetValue(item, out slot) ? slot : item.slot))
            {
                done.Clear();
                to.Clear();
                break;
            }
        }
        foreach (KeyValuePair<GSItem, int> kv in to)
        {
            kv.Key.slot = kv.Value;
        }
        UEGSS2CSortInventory re = Make<UEGSS2CSortInventory>();
        if (done.Count > 0)
        {
            StartArrangeCool();
        }
        re.where = (int)sort.pack;
        re.req = done.ToArray();
        Send(re);
    }

    // Moves an amount from one stack onto another stack of the same item.
    private void MoveMultiItem(UEGSC2SMoveMultiItem merge)
    {
        List<GSItem> pack = Pack((int)merge.pack);
        List<UEGSS2CMoveMultiItem.Req> done = new List<UEGSS2CMoveMultiItem.Req>();
        foreach (UEC2SCmd.MoveItemInfo move in merge.moves)
        {
            GSItem src = At(pack, move.src_index);
            GSItem dst = At(pack, move.dst_index);
            if (src == null || dst == null || src.tid != dst.tid || move.amount > src.count)
            {
                continue;
            }
            dst.count += move.amount;
            src.count -= move.amount;
            if (src.count == 0)
            {
                pack.Remove(src);
            }
            UEGSS2CMoveMultiItem.Req req = new UEGSS2CMoveMultiItem.Req();
            req.src_index = move.src_index;
            req.dst_index = move.dst_index;
            req.amount = move.amount;
            done.Add(req);
        }
        UEGSS2CMoveMultiItem re = Make<UEGSS2CMoveMultiItem>();
        if (done.Count > 0)
        {
            StartArrangeCool();
        }
        re.where = (int)merge.pack;
        re.req_ok_count = done.Count;
        re.req = done.ToArray();
        Send(re);
    }

    // Between the pack and the equipment this equips or takes off, as the players in sight see.
    private void SwapItem(UEGSC2SSwapItem swap)
    {
        List<GSItem> src = Pack((int)swap.src_pack);
        List<GSItem> dst = Pack((int)swap.dst_pack);
        GSItem a = At(src, swap.src_slot);
        GSItem b = At(dst, swap.dst_slot);
        if (a != null)
        {
            src.Remove(a);
            a.slot = swap.dst_slot;
            dst.Add(a);
        }
        if (b != null)
        {
            dst.Remove(b);
            b.slot = swap.src_slot;
            src.Add(b);
        }
        UEGSS2CSwapItem re = Make<UEGSS2CSwapItem>();
        re.location1 = (int)swap.src_pack;
        re.index1 = swap.src_slot;
        re.location2 = (int)swap.dst_pack;
        re.index2 = swap.dst_slot;
        Send(re);
        if (swap.src_pack == IVTR_TYPE.IVTR_EQUIPMENT || swap.dst_pack == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            SendEquipChanged();
        }
    }

    // Reinforcing the worn equipment costs the material and money of its next level (the game's
    // templates) and raises its level by one; a refusal for want of the money says so.
    private void Reinforce(UEGSC2SReinforce op)
    {
        GSItem equip = At(mRole.equipment, op.slot);
        int material, count, money = 0;
        UEGSS2CPlayerReinforceResult re = Make<UEGSS2CPlayerReinforceResult>();
        re.item_index = op.slot;
        if (equip == null || equip.tid != op.tid
            || !mLink.Templates.ReinforceCost(equip.tid, equip.reinforce, mRole.level, out material, out count, out money)
            || !Pay(money, material, count))
        {
            re.op_result = 1;
        }
        else
        {
            equip.reinforce++;
            re.op_result = 0;
            SendItem((int)IVTR_TYPE.IVTR_EQUIPMENT, op.slot);
        }
        Send(re);
        if (re.op_result != 0 && mRole.money < money)
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = (int)GS_ERROR.ERR_MONEY_NOT_ENOUGH;
            Send(err);
        }
    }

    // An exchange takes its money and items and gives its item; one the role cannot pay is refused.
    private void Exchange(UEGSC2SExchange op)
    {
        int tid, count, money;
        List<int[]> costs;
        bool ok = mLink.Templates.Exchange(op.config_id, out tid, out count, out money, out costs) && mRole.money >= money;
        foreach (int[] cost in costs)
        {
            ok = ok && CountItem(mRole.pack, cost[0]) >= cost[1];
        }
        if (!ok)
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = (int)GS_ERROR.ERR_FATAL_ERR;
            Send(err);
            return;
        }
        mRole.money -= money;
        foreach (int[] cost in costs)
        {
            TakeItem(cost[0], cost[1]);
        }
        AddItem(tid, count);
        SendPack();
        SendMoney();
        SendExchangeCount(op.config_id);
    }

    // A recast takes its money and items (the game's templates) and rolls a new addon and new
    // ratios, which wait for the player's confirm: true opens the client's confirm dialog.
    private void RecastEquip(UEGSC2SRecastEquip op)
    {
        GSItem equip = At(Pack((int)op.pack), op.slot);
        int money;
        int[] costs;
        bool started = equip != null && equip.tid == (int)op.tid
            && mLink.Templates.RecastCost(equip.tid, op.use_light, out money, out costs) && Pay(money, costs);
        if (started)
        {
            System.Random random = new System.Random();
            List<int> addons = mLink.Templates.Ids("ADDON_PACKAGE_CONFIG");
            equip.recast_addon = addons.Count > 0 ? addons[random.Next(addons.Count)] : 0;
            equip.recast_ratio = new float[6];
            for (int i = 0; i < equip.recast_ratio.Length; i++)
            {
                equip.recast_ratio[i] = (float)random.NextDouble();
            }
            SendItem((int)op.pack, op.slot);
        }
        SendRecast((int)op.pack, op.slot, started);
    }

    // Accepting keeps the rolled addon and ratios (the item counts one more recast); either way
    // the recast ends.
    private void ConfirmRecastEquip(UEGSC2SConfirmRecastEquip op)
    {
        GSItem equip = At(Pack((int)op.pack), op.slot);
        if (equip != null && equip.recast_ratio != null)
        {
            if (op.accept)
            {
                equip.addon = equip.recast_addon;
                equip.ratio = equip.recast_ratio;
                equip.recast++;
            }
            equip.recast_addon = 0;
            equip.recast_ratio = null;
            SendItem((int)op.pack, op.slot);
        }
        SendRecast((int)op.pack, op.slot, false);
    }

    private void SendRecast(int pack, int slot, bool started)
    {
        UEGSS2CCastingEquipRe re = Make<UEGSS2CCastingEquipRe>();
        re.recastRe = started;
        re.inventoryIndex = pack;
        re.slot = slot;
        Send(re);
    }

    // A gem goes from its pack slot into a free slot of the equipment, for the inlay money; an
    // equipment takes one gem of a kind.
    private void GemInlay(UEGSC2SGemInlay op)
    {
        GSItem equip = At(Pack((int)op.pack), op.equip_index);
        GSItem gem = At(mRole.pack, op.gem_index);
        UEGSS2CGemInlayResult re = Make<UEGSS2CGemInlayResult>();
        re.index = op.equip_index;
        re.gem_Index = op.gem_index;
        re.slot = op.slot_index;
        int slots = equip == null ? 0 : mLink.Templates.GemSlots(equip.tid);
        if (equip != null && (equip.gems == null || equip.gems.Length < slots))
        {
            int[] gems = new int[slots];
            if (equip.gems != null)
            {
                Array.Copy(equip.gems, gems, equip.gems.Length);
            }
            equip.gems = gems;
        }
        if (equip == null || gem == null || op.slot_index < 0 || op.slot_index >= slots || equip.gems[op.slot_index] != 0
            || Array.Exists(equip.gems, g => g != 0 && mLink.Templates.GemType(g) == mLink.Templates.GemType(gem.tid))
            || !Pay(mLink.Templates.Special("gem_inlay_money"), gem.tid, 1))
        {
            re.result = (int)GS_ERROR.ERR_FATAL_ERR;
        }
        else
        {
            equip.gems[op.slot_index] = gem.tid;
            SendItem((int)op.pack, op.equip_index);
            re.result = (int)GS_ERROR.ERR_SUCCESS;
        }
        Send(re);
    }

    // A gem comes out of the equipment into the pack, for the removal money.
    private void GemRemove(UEGSC2SGemRemove op)
    {
        GSItem equip = At(Pack((int)op.pack), op.equip_index);
        UEGSS2CGemRemoveResult re = Make<UEGSS2CGemRemoveResult>();
        re.index = op.equip_index;
        re.slot = op.slot_index;
        if (equip == null || equip.gems == null || op.slot_index >= equip.gems.Length || equip.gems[op.slot_index] == 0
            || !Pay(mLink.Templates.Special("gem_unlay_money")))
        {
            re.result = (int)GS_ERROR.ERR_FATAL_ERR;
        }
        else
        {
            int tid = equip.gems[op.slot_index];
            equip.gems[op.slot_index] = 0;
            AddItem(tid, 1);
            re.result = (int)GS_ERROR.ERR_SUCCESS;
            re.packSlot = mRole.pack.Find(i => i.tid == tid).slot;
            SendItem((int)IVTR_TYPE.IVTR_NORMAL_PACK, re.packSlot);
            SendItem((int)op.pack, op.equip_index);
        }
        Send(re);
    }

    // A node is unlocked once, when its horcrux is unlocked at the level the lattice template asks
    // and the role pays its unlock items; then it is powered up level by level (each level's items,
    // at its success rate) and its edges are washed (the wash items and those of the locked edges):
    // each edge not locked takes a colour the window's link rows count, Red to Green, kept in
    // "lattice.HORCRUX.NODE.edgeE".
    private void Lattice(int opType, int horcrux, int node, int lockedEdge0 = -1, int lockedEdge1 = -1)
    {
        string key = "lattice." + horcrux + "." + node;
        int level = Var(key);
        GSTemplates.LatticeNode conf = mLink.Templates.FindLatticeNode(horcrux, node);
        bool ok = conf != null;
        if (ok && opType == LATTICE_UNLOCK)
        {
            ok = level == 0 && mRole.horcruxes.Contains((uint)conf.horcrux) && HorcruxLevel(conf.horcrux) >= conf.horcruxLevel
                && Pay(0, conf.unlockItem, conf.unlockNum);
        }
        else if (ok && opType == LATTICE_UPGRADE)
        {
            ok = level > 0 && level <= conf.powerUpItems.Length && Pay(0, conf.powerUpItems[level - 1], conf.powerUpNums[level - 1]);
            ok = ok && new System.Random().NextDouble() < conf.powerUpRates[level - 1];
        }
        else if (ok)
        {
            int lockedEdges = (lockedEdge0 >= 0 ? 1 : 0) + (lockedEdge1 >= 0 ? 1 : 0);
            int lockCost = lockedEdges >= 2 ? conf.lockTwoNum : lockedEdges == 1 ? conf.lockOneNum : 0;
            ok = level > 0 && Have(conf.washItem) >= (conf.washItem == conf.lockItem ? conf.washNum + lockCost : conf.washNum)
                && Pay(0, conf.washItem, conf.washNum, conf.lockItem, lockCost);
        }
        UEGSS2CHorcruxLattice_Re re = Make<UEGSS2CHorcruxLattice_Re>();
        if (ok && opType == LATTICE_WASH)
        {
            System.Random random = new System.Random();
            for (int e = 0; e < UEHostHorcruxLattice.EDGE_NUM; e++)
            {
                // The window sends a locked edge by its id in the lattice, four a node from 1.
                int edgeId = (node - 1) * UEHostHorcruxLattice.EDGE_NUM + e + 1;
                if (edgeId != lockedEdge0 && edgeId != lockedEdge1)
                {
                    mRole.vars[key + ".edge" + e] = random.Next((int)UEHostHorcruxLattice.EdgeColor.Red, (int)UEHostHorcruxLattice.EdgeColor.Purple);
                }
                re.edge_colors[e] = Var(key + ".edge" + e);
            }
        }
        else if (ok)
        {
            Bump(key);
        }
        re.retcode = ok ? (int)GS_ERROR.ERR_SUCCESS : (int)GS_ERROR.ERR_FATAL_ERR;
        re.op_type = opType;
        re.node_id = node;
        Send(re);
    }

    // A cultivation is unlocked at level 1 for its stage 0 template's cost; an upgrade raises an
    // unlocked one below its top stage by a level for its stage's item and money (the game's
    // templates); a break raises it as well, for its stage's cost.
    private void GrowthOp(UEGSC2SGeneralGrowthOp op)
    {
        string key = "growth." + op.storage_id + "." + op.cultivate_id;
        int level = Var(key);
        bool ok;
        if (op.op == UECommonCultivateDef.OpType.UNLOCK)
        {
            ok = level == 0 && PayCultivate(op.cultivate_id, 0);
        }
        else if (op.op == UECommonCultivateDef.OpType.UPGRADE)
        {
            int item, num, money;
            ok = level > 0 && level < mLink.Templates.CultivateMaxStage(op.cultivate_id)
                && mLink.Templates.CultivateStage(op.cultivate_id, level, out item, out num, out money) && Pay(money, item, num);
        }
        else
        {
            ok = level > 0 && level < mLink.Templates.CultivateMaxStage(op.cultivate_id) && PayCultivate(op.cultivate_id, level);
        }
        if (ok)
        {
            level = Bump(key);
        }
        UEGSS2CGeneralGrowthOpRe re = Make<UEGSS2CGeneralGrowthOpRe>();
        re.op_type = (int)op.op;
        re.lib_id = op.storage_id;
        re.pack_id = op.cultivate_id;
        re.level = level;
        // 0 is success (DlgCommonCultivate.BreakRe).
        re.upgrade_suc = ok ? 0 : 1;
        Send(re);
    }
}
