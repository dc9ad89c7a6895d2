// Stands in for the game server's homes: the houses at the homes' door, a role entering a house
// its owner lets him into, and the furniture of its own house put, moved, taken up and used.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GSWorld
{
    // The house instance, and where a role stands in it when it comes in.
    public const int HOUSE_WORLD = 4;
    private static readonly Vector3 HOUSE_DOOR = new Vector3(2, 0, 2);

    // The houses that have an owner, as the homes' door lists them.
    private void SendHouses()
    {
        List<UEGSS2CSyncHouseInfo.house_info> houses = new List<UEGSS2CSyncHouseInfo.house_info>();
        foreach (GSRole role in mLink.Store.Roles().FindAll(r => r.house_tid != 0))
        {
            UEGSS2CSyncHouseInfo.house_info house = new UEGSS2CSyncHouseInfo.house_info();
            house.house_id = houses.Count + 1;
            house.owner_id = role.id;
            house.owner_name = role.name;
            house.statu = 2;
            houses.Add(house);
        }
        UEGSS2CSyncHouseInfo info = Make<UEGSS2CSyncHouseInfo>();
        info.infos = houses.ToArray();
        Send(info);
        // A role that comes back in a house is told again what stands in it.
        if (mRole.world_tid == HOUSE_WORLD)
        {
            SendHouse(mLink.Store.FindRole(mRole.home_owner) ?? mRole);
        }
    }

    // The role goes into the owner's house, and is told what stands in it.
    private void EnterHome(long ownerId)
    {
        GSRole owner = mLink.Store.FindRole(ownerId);
        if (owner == null || owner.house_tid == 0)
        {
            return;
        }
        if (!mLink.MayVisit(owner))
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = (int)LANRAREL.GS_ERROR.ERR_HOME_VISIT_FORBID;
            Send(err);
            return;
        }
        mRole.world_tid = HOUSE_WORLD;
        mRole.home_owner = owner.id;
        Goto(HOUSE_WORLD, HOUSE_DOOR);
        UEGSS2CWorldStatus world = Make<UEGSS2CWorldStatus>();
        world.worldType = WT_NON_INS;
        Send(world);
        SendHouse(owner);
    }

    // What stands in the owner's house.
    private void SendHouse(GSRole owner)
    {
        UEGSS2CSyncFurnitureInfo sync = Make<UEGSS2CSyncFurnitureInfo>();
        sync.owner_id = owner.id;
        sync.home_tid = (uint)owner.house_tid;
        sync.gender = owner.gender;
        sync.owner_name = owner.name;
        sync.infos = owner.furniture.ConvertAll(f => f.Info<UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo>()).ToArray();
        sync.maids = new UEGSS2CSyncFurnitureInfo.Maid[0];
        sync._active = new UEGSS2CSyncFurnitureInfo.Active();
        Send(sync);
    }

    // Pieces of the role's own furniture are put at their cells, or taken up into the store.
    private void PutFurniture(UEGSC2SPutFurniture op)
    {
        List<UEGSS2CSyncFurnitureInfo.Furniture_Info_GS> done = new List<UEGSS2CSyncFurnitureInfo.Furniture_Info_GS>();
        foreach (UEGSC2SPutFurniture.PutFurniture put in op.list ?? new List<UEGSC2SPutFurniture.PutFurniture>())
        {
            GSFurniture f = mRole.furniture.Find(x => x.index == put.index);
            if (f == null)
            {
                continue;
            }
            f.statu = put.statu;
            if (put.statu != 0)
            {
                f.cellX = put.cellX;
                f.cellZ = put.cellZ;
                f.dir = put.dir;
            }
            done.Add(f.Info<UEGSS2CSyncFurnitureInfo.Furniture_Info_GS>());
        }
        UEGSS2CPutFurnitureRe re = Make<UEGSS2CPutFurnitureRe>();
        re.infos = done.ToArray();
        Send(re);
    }

    // The piece and point the role uses (-1: none).
    private int mUsedFurniture = -1;
    private int mUsedPoint = -1;
    private GSFurniture mUsedPiece;

    // The role uses a point of a piece put in the house it is in; leaving it frees the point.
    private void HomeInteraction(UEGSC2SHomeInteraction op)
    {
        GSRole owner = mRole.world_tid == HOUSE_WORLD ? mLink.Store.FindRole(mRole.home_owner) : null;
        GSFurniture piece = owner == null ? null : owner.furniture.Find(f => f.index == op.furniture_index);
        bool taken = piece != null && piece.user != 0 && piece.user != mRole.id;
        if (piece == null || piece.statu == 0 || taken || mUsedFurniture >= 0)
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = taken ? (int)LANRAREL.GS_ERROR.ERR_FURNITURE_IN_USE : (int)LANRAREL.GS_ERROR.ERR_FATAL_ERR;
            Send(err);
            return;
        }
        piece.user = mRole.id;
        mUsedPiece = piece;
        mUsedFurniture = op.furniture_index;
        mUsedPoint = op.interaction_index;
        UEGSS2CHomeInteractionRe re = Make<UEGSS2CHomeInteractionRe>();
        re.furniture_index = mUsedFurniture;
        re.interaction_index = mUsedPoint;
        re.roleId = mRole.id;
        Send(re);
    }

    private void HomeInteractionEnd()
    {
        if (mUsedFurniture < 0)
        {
            return;
        }
        UEGSS2CHomeInteractionEndRe re = Make<UEGSS2CHomeInteractionEndRe>();
        re.furniture_index = mUsedFurniture;
        re.interaction_index = mUsedPoint;
        re.roleId = mRole.id;
        mUsedFurniture = -1;
        mUsedPiece.user = 0;
        Send(re);
    }

    // The role decorates its own house.
    private void BeginDecoration()
    {
        UEGSS2CHomeBeginDecorationRe re = Make<UEGSS2CHomeBeginDecorationRe>();
        re.result = mRole.world_tid == HOUSE_WORLD && mRole.home_owner == mRole.id ? 0 : -1;
        Send(re);
    }

    // The pieces are bought for their price and put where they were seen; the role that has not
    // the money for all is refused.
    private void BuyFurniture(UEGSC2SBuyFurniture op)
    {
        List<UEGSC2SBuyFurniture.BuyInfo> list = op.list ?? new List<UEGSC2SBuyFurniture.BuyInfo>();
        long cost = 0;
        list.ForEach(b => cost += (long)mLink.Templates.Value("FURNITURE_CONFIG", (uint)b.tid, "price"));
        if (mRole.house_tid == 0 || !Pay(cost))
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = mRole.house_tid == 0 ? (int)LANRAREL.GS_ERROR.ERR_FATAL_ERR : (int)LANRAREL.GS_ERROR.ERR_MONEY_NOT_ENOUGH;
            Send(err);
            return;
        }
        UEGSS2CBuyFurnitureRe re = Make<UEGSS2CBuyFurnitureRe>();
        re.infos = list.ConvertAll(b =>
        {
            GSFurniture f = new GSFurniture { index = mRole.furniture.Count == 0 ? 1 : mRole.furniture.Max(x => x.index) + 1, tid = b.tid, statu = b.statu, dir = b.dir, cellX = b.cellX, cellZ = b.cellZ };
            mRole.furniture.Add(f);
            UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo info = f.Info<UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo>();
            info.previewId = b.previewId;
            return info;
        }).ToArray();
        Send(re);
    }
}
