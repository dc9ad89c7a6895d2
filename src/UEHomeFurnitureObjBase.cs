using UnityEngine;

/// <summary>
/// A piece of furniture in a home: an object of the furniture manager, made from its furniture
/// template and placed info, with the entity that shows it and what players can do with it.
/// </summary>
public class UEHomeFurnitureObjBase : UEObject
{
    protected UEHomeFurnitureMan mMan;
    protected FurnitureInitInfo mInitInfo;
    protected BelraVex.UEActorEntity mEntity;
    private const string FURNITURE_MODEL = "Model&Furniture&furniture&furniture.mod";

    public UEHomeFurnitureObjBase(UEHomeFurnitureMan man)
    {
        mMan = man;
        InteractOperate = new UEInteractFurnitureActionOperate();
    }

    public int MID { get; protected set; }
    public uint TID { get; protected set; }
    public uint BornStamp { get; set; }
    public UEHomeFurnitureType type { get; protected set; }
    public FURNITURE_CONFIG mFurnitureConfig { get; protected set; }
    public UEInteractFurnitureActionOperate InteractOperate { get; protected set; }
    public bool isBuy;
    public bool isModelLoadErr;
    public bool DebugRendering { get; private set; }

    public virtual bool Init(FurnitureInitInfo info)
    {
        mInitInfo = info;
        MID = info.mid;
        TID = info.tid;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            DATA_TYPE dt;
            mFurnitureConfig = dataMan.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        }
        if (mFurnitureConfig == null)
        {
            isModelLoadErr = true;
            return false;
        }
        type = (UEHomeFurnitureType)mFurnitureConfig.furniture_type;
        isBuy = !info.isLoadingInit ? isBuy : true;
        InteractOperate.FurnitureId = MID;
        // A piece with an interaction event has one point to use it at.
        if (mFurnitureConfig.furniture_interact_event != (int)FURNITURE_CONFIG.InteractEvent.NONE)
        {
            UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT point = new UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT();
            InteractOperate.AddFurnitureHang(point);
        }
        // The model (a blank one: the config names none) stands where the piece stands; its hang
        // points are its bones.
        if (BelraVex.BelraVexRoot.Scene != null)
        {
            mEntity = BelraVex.BelraVexRoot.Scene.AddActor(FURNITURE_MODEL);
            mEntity.Position = GetPos();
            mEntity.OnLoadResource = OnModelLoaded;
            mEntity.Load();
        }
        return true;
    }

    private void OnModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        for (int i = 0; i < BelraVex.UEModelBoneDef.HHHomeFurniture.Length; i++)
        {
            UEInteractFurnitureActionOperate.FURNITURE_HANG hang = InteractOperate.GetFurnitureHang(i);
            if (hang != null)
            {
                hang.interactTransform = mEntity.GetModelTransform(BelraVex.UEModelBoneDef.HHHomeFurniture[i]);
            }
        }
    }

    public override void SetPos(Vector3 pos)
    {
        base.SetPos(pos);
        if (mEntity != null)
        {
            mEntity.Position = pos;
        }
    }

    public override void Release()
    {
        if (mEntity != null && BelraVex.BelraVexRoot.Scene != null)
        {
            BelraVex.BelraVexRoot.Scene.DelEntity(mEntity);
        }
        mEntity = null;
        base.Release();
    }

    public FurnitureInitInfo GetFurnitureInitInfo()
    {
        return mInitInfo;
    }

    public override BelraVex.UEActorEntity GetActiveEntity(bool noride = false)
    {
        return mEntity;
    }

    public virtual bool CanSelect()
    {
        return mFurnitureConfig != null && !isModelLoadErr;
    }

    /// <summary>
    /// A tap on the piece takes the host to it, to use it when he is there.
    /// </summary>
    public virtual void OnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEWorld world = UEGlobal.GetCurWorld();
        if (host == null || world == null || !InteractOperate.isEventActive)
            return;
        UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_HOME_TRACE);
        instr.idTarget = MID;
        host.NavToPos(GetPos(), world.InstanceID, instr);
    }

    /// <summary>
    /// Plays one of the furniture's actions (by the NPC action names).
    /// </summary>
    public void PlayAction(UENPCDef.NPC_ACTION act, bool restart, bool queue, float clipTime = 0.0f, float speed = 1.0f)
    {
        if (mEntity == null || UEGlobal.GetActionNames() == null)
            return;
        string name = UEGlobal.GetActionNames().GetNPCActionName(act);
        if (string.IsNullOrEmpty(name))
            return;
        BelraVex.UEActionParam param = new BelraVex.UEActionParam(name);
        param.restart = restart;
        param.clipTime = clipTime;
        param.playSpeed = speed;
        UEObjectUtil.EntityPlayQueueAction(mEntity, param, queue);
    }

    public void PlayAction(string actName, bool restart, bool queue)
    {
        if (mEntity == null || string.IsNullOrEmpty(actName))
            return;
        BelraVex.UEActionParam param = new BelraVex.UEActionParam(actName);
        param.restart = restart;
        UEObjectUtil.EntityPlayQueueAction(mEntity, param, queue);
    }

    /// <summary>
    /// The ray hits the box of the furniture's model; the nearest hit so far names this piece.
    /// </summary>
    public override bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        if (mEntity == null || mEntity.ResStatus != BelraVex.ResStatus.OK)
            return false;

        float dist;
        if (mEntity.IntersectRay(traceInfo, out dist) && dist < traceInfo.traceRt.hitDist)
        {
            traceInfo.traceRt.objectID = MID;
            traceInfo.traceRt.hitEntity = (uint)UEDefines.COLLISION_RESULT.ER_HOME_FURNITURE;
            traceInfo.traceRt.hitDist = dist;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The box swept along Delta stops at the box of the furniture's model, when that is nearer
    /// than what stopped it before; the face it met is the clip plane.
    /// </summary>
    public virtual bool BrushTrace(BelraVex.BrushTraceInfo info)
    {
        if (info == null || mEntity == null || mEntity.ResStatus != BelraVex.ResStatus.OK)
            return false;

        BelraVex.AABB aabb = mEntity.GetAABBInWorld();
        Vector3 hitPos;
        float frac;
        Vector3 normal;
        if (!BelraVex.UECollisionUtil.RayToAABB3(info.Start, info.Delta, aabb.Mins - info.Extents, aabb.Maxs + info.Extents, out hitPos, out frac, out normal)
            || frac >= info.Fraction)
            return false;

        info.Fraction = frac;
        if (normal.sqrMagnitude > 0)
        {
            info.HitFlags |= (uint)BelraVex.CollisionInfoEngine.CLIP_PLANE_TYPE.BRUSH_CLIP_PLANE;
            info.ClipPlane = new BelraVex.BrushTraceInfo.UEClipPlane();
            info.ClipPlane.Normal = normal;
            info.ClipPlane.Point = hitPos - Vector3.Scale(normal, info.Extents);
        }
        return true;
    }

    public void DebugRender(bool show)
    {
        DebugRendering = show;
    }
}
