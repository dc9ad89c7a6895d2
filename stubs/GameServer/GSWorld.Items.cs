// Stands in for the game server's world: the bag, the equipment and their growth systems.
using System;
using System.Collections.Generic;
using LANRAREL;

public partial class GSWorld
{
    // The cool times of arranging the bag (UEHostPackSet.IsArrangeCoolingdown reads both).
    private static readonly int[] ARRANGE_COOLS = { 10, 11 };
    private const int ARRANGE_COOL_MS = 3000;
    // The packs that the client counts an item over (UEHostPackSet's PACK_TYPE_COUNT).
    private const int PACK_COUNT = 5;

    private static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    private int CoolLeft(int idx)
    {
        long end;
        return mRole.cool_ends.TryGetValue(idx, out end) ? (int)Math.Max(0, end - Now()) : 0;
    }

    // The cool times the role keeps, one that has run out at 0.
    private void SendCoolTimes()
    {
        UEGSS2CCoolDownData data = Make<UEGSS2CCoolDownData>();
        List<UEGSS2CCoolDownData.item> items = new List<UEGSS2CCoolDownData.item>();
        HashSet<int> known = new HashSet<int>(mRole.cool_ends.Keys);
        known.UnionWith(ARRANGE_COOLS);
        foreach (int idx in known)
        {
            UEGSS2CCoolDownData.item item = new UEGSS2CCoolDownData.item();
            item.idx = idx;
            item.cdTime = CoolLeft(idx);
            item.maxCDTime = item.cdTime;
            items.Add(item);
        }
        data.itemList = items.ToArray();
        data.count = items.Count;
        Send(data);
    }

    private void StartArrangeCool()
    {
        foreach (int idx in ARRANGE_COOLS)
        {
            mRole.cool_ends[idx] = Now() + ARRANGE_COOL_MS;
            UEGSS2CSetCoolDown cool = Make<UEGSS2CSetCoolDown>();
            cool.idx = idx;
            cool.cdTime = ARRANGE_COOL_MS;
            Send(cool);
        }
    }

    // One slot of a pack as it is now, as On_GSCmd_Self_Item_Info reads it (tid -1: empty).
    private void SendItem(int location, int slot)
    {
        GSItem item = At(Pack(location), slot);
        UEGSS2CSelfItemInfo info = Make<UEGSS2CSelfItemInfo>();
        info.where = location;
        info.index = slot;
        info.tid = item == null ? -1 : item.tid;
        info.count = item == null ? 0 : item.count;
        info.content = item != null && mLink.Templates.IsEquipment(item.tid) ? Bytes(EquipDetail(item)) : new byte[0];
        Send(info);
    }

    // The first pack that holds tid, as UEHostPackSet.GetItemNum counts it; else the normal pack.
    private int PackOf(int tid)
    {
        for (int location = (int)IVTR_TYPE.IVTR_NORMAL_PACK; location < PACK_COUNT; location++)
        {
            if (Pack(location).Exists(i => i.tid == tid))
            {
                return location;
            }
        }
        return (int)IVTR_TYPE.IVTR_NORMAL_PACK;
    }

    private int Have(int tid)
    {
        return CountItem(Pack(PackOf(tid)), tid);
    }

    // Takes money and the items (pairs of tid and count, each from the pack that holds it),
    // telling the client of each slot and of the money; false, taking nothing, when the role lacks
    // any of them.
    private bool Pay(long money, params int[] costs)
    {
        bool enough = mRole.money >= money;
        for (int c = 0; c + 1 < costs.Length; c += 2)
        {
            enough = enough && (costs[c + 1] <= 0 || Have(costs[c]) >= costs[c + 1]);
        }
        if (!enough)
        {
            return false;
        }
        for (int c = 0; c + 1 < costs.Length; c += 2)
        {
            int location = PackOf(costs[c]);
            int count = costs[c + 1];
            List<GSItem> pack = Pack(location);
            foreach (GSItem item in pack.FindAll(i => i.tid == costs[c]))
            {
                int take = Math.Min(count, item.count);
                if (take == 0)
                {
                    break;
                }
                item.count -= take;
                count -= take;
                if (item.count == 0)
                {
                    pack.Remove(item);
                }
                SendItem(location, item.slot);
            }
        }
        if (money > 0)
        {
            mRole.money -= money;
            SendMoney();
        }
        return true;
    }

    // A wing is trained at stage 2 (UEHostWing: then it can be worn).
    private const int WING_TRAINED = 2;
    private const int WING_ATTRS = 10;

    // The wings the role has, as UEHostWing.SetWingInfo reads them; a wing just activated alone
    // (purpose 1).
    private void SendWingInfo(int activated = 0)
    {
        UEGSS2CWingInfo info = Make<UEGSS2CWingInfo>();
        info.wingID = mRole.wing;
        info.go_ahead = 1;
        info.purpose = activated != 0 ? 1 : 0;
        List<UEGSS2CWingInfo.InfoInfo> list = new List<UEGSS2CWingInfo.InfoInfo>();
        foreach (KeyValuePair<int, int> wing in mRole.wings)
        {
            if (activated != 0 && wing.Key != activated)
            {
                continue;
            }
            UEGSS2CWingInfo.InfoInfo one = new UEGSS2CWingInfo.InfoInfo();
            one.tid = wing.Key;
            one.stage = wing.Value;
            one.sub_level = SubLevels("wing." + wing.Key + ".");
            one.quenchingInfos = QuenchInfos("wing." + wing.Key + ".");
            one.quench_point_conut = one.quenchingInfos.Length;
            list.Add(one);
        }
        info.Info = list.ToArray();
        info.num = list.Count;
        Send(info);
    }

    // The role wears a trained wing he has (0 takes it off); players who see him, he among them,
    // are told.
    private void SwitchWing(int wingId)
    {
        int stage;
        if (wingId != 0 && (!mRole.wings.TryGetValue(wingId, out stage) || stage < WING_TRAINED))
        {
            return;
        }
        mRole.wing = wingId;
        UEGSS2CPlayerWing re = Make<UEGSS2CPlayerWing>();
        re.tid = mRole.id;
        re.wingID = (uint)mRole.wing;
        Send(re);
    }

    // An unlocked horcrux starts at level 1.
    private int HorcruxLevel(int horcrux)
    {
        return mRole.horcruxes.Contains((uint)horcrux) ? 1 + Var("horcrux." + horcrux) : 0;
    }

    // The horcruxes the role has, at their levels.
    private void SendHorcruxInfo()
    {
        UEGSS2CHorcruxInfo info = Make<UEGSS2CHorcruxInfo>();
        List<UEGSS2CHorcruxInfo.Attr> attrs = new List<UEGSS2CHorcruxInfo.Attr>();
        foreach (uint horcrux in mRole.horcruxes)
        {
            UEGSS2CHorcruxInfo.Attr attr = new UEGSS2CHorcruxInfo.Attr();
            attr.HorcruxID = (int)horcrux;
            attr.HorcruxLevel = HorcruxLevel((int)horcrux);
            attrs.Add(attr);
        }
        info.attrs = attrs.ToArray();
        Send(info);
    }

    // A quick buy costs the item's price (the client's item price config) a piece; one the role
    // cannot pay, or of an item with no price, is refused.
    private void FastShopping(UEGSC2SFastShopping buy)
    {
        int price = mLink.Templates.Price((int)buy.item_id);
        if (price <= 0 || buy.count <= 0 || !Pay((long)price * buy.count))
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = price > 0 && buy.count > 0 ? (int)GS_ERROR.ERR_MONEY_NOT_ENOUGH : (int)GS_ERROR.ERR_FATAL_ERR;
            Send(err);
            return;
        }
        AddItem((int)buy.item_id, buy.count);
        SendItem((int)IVTR_TYPE.IVTR_NORMAL_PACK, mRole.pack.Find(i => i.tid == (int)buy.item_id).slot);
        Send(UEGSCmd.CreateS2CCmd((ushort)GSCMD_Play_DEF.GS_CMD_FAST_SHOPPING_RE));
    }

    // The role's awakenings, at advance 1.
    private void SendAwakeInfo()
    {
        UEGSS2CAwakeInfo_Re info = Make<UEGSS2CAwakeInfo_Re>();
        List<UEGSS2CAwakeInfo_Re.Info> infos = new List<UEGSS2CAwakeInfo_Re.Info>();
        foreach (KeyValuePair<int, int> awake in mRole.awakes)
        {
            UEGSS2CAwakeInfo_Re.Info one = new UEGSS2CAwakeInfo_Re.Info();
            one.lucky_id = awake.Key;
            one.star = awake.Value;
            one.advance = 1;
            infos.Add(one);
        }
        info.infos = infos.ToArray();
        info.size = infos.Count;
        Send(info);
    }

    // An awakening the role has rises a star below its advance's top, for the advance's star items
    // (the lucky config).
    private void AwakeStar(int lucky)
    {
        int star;
        int[] costs = null;
        UEGSS2CAwakeStar_Re re = Make<UEGSS2CAwakeStar_Re>();
        re.luckyID = lucky;
        bool can = mRole.awakes.TryGetValue(lucky, out star) && star < mLink.Templates.AwakeStarCost(lucky, out costs);
        bool ok = can && Pay(0, costs);
        if (ok)
        {
            mRole.awakes[lucky] = ++star;
        }
        re.star = star;
        re.retCode = ok ? (int)GS_ERROR.ERR_SUCCESS : (can ? (int)GS_ERROR.ERR_ITEM_NOT_ENOUGH : (int)GS_ERROR.ERR_FATAL_ERR);
        Send(re);
    }

    // Another role's worn equipment (in slot order), props, looks and fight value, the parts that
    // the client's observing waits for.
    private void ObserveRole(long roleId)
    {
        GSRole other = mLink.Store.FindRole(roleId);
        if (other == null)
        {
            return;
        }
        UEGSS2CPlayerEquipDetail detail = Make<UEGSS2CPlayerEquipDetail>();
        detail.equipIteams = new UEGSS2CPlayerEquipDetail.EquipIteam[UEObserveMan.EQUIP_NUM];
        for (int slot = 0; slot < detail.equipIteams.Length; slot++)
        {
            GSItem item = other.equipment.Find(i => i.slot == slot);
            UEGSS2CPlayerEquipDetail.EquipIteam one = new UEGSS2CPlayerEquipDetail.EquipIteam();
            one.tid = item == null ? 0u : (uint)item.tid;
            one.content = item == null ? new byte[0] : Bytes(EquipDetail(item));
            detail.equipIteams[slot] = one;
        }
        detail.equip_length = detail.equipIteams.Length;
        Send(detail);
        Send(Props<UEGSS2CPlayerExtProp>(other));
        UEGSS2CPlayerInfoForObserve info = Make<UEGSS2CPlayerInfoForObserve>();
        info.roleid = other.id;
        info.level = other.level;
        info.profession = other.prof;
        info.gender = other.gender;
        Send(info);
        // His fight power by part, as the host's.
        UEGSS2CSendDetailFightValue fight = Make<UEGSS2CSendDetailFightValue>();
        fight.equip_power = mLink.Templates.EquipPower(other);
        fight.mount_power = mLink.Templates.MountPower(other);
        fight.horcrux_power = mLink.Templates.HorcruxPower(other);
        Send(fight);
    }
}
