/*
 * Keeps the furniture objects of a home-house instance in two dictionaries keyed by furniture id:
 * bought pieces and preview pieces, whose ids come from a counter that starts at PRIVIEW_INIT_NUM.
 * Tick advances every object, then promotes pending single-fixed pieces (one per structural type)
 * once their models have loaded, deleting the piece they replace. Adding a bought or preview piece
 * also acts on the home cell manager's NeedDeleteFurnitureId and PullbackFurniture fields and
 * resets both to -1. Two id lists queue delayed puts and deletes, which are later sent to the
 * server in batches through UEC2SCmd.PutFurnitureLst.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelraVex;
using UnityEngine;

/// <summary>
/// Most entry points (RayTrace, BrushTrace, Tick, OnLeaveWorld) return at once unless
/// UEGlobal.isInHomeHouseInstance() is true, so the dictionaries only change inside a home house.
/// </summary>
public class UEHomeFurnitureMan : UEManager
{
    //UEDataEntity的预览初始值需要和data的初始值区分开
    public const int PRIVIEW_INIT_NUM = 10000;
    //已经购买的家园家具列表，和创建出来的预览家具列表 Key：家具id
    Dictionary<int, UEHomeFurnitureObjBase> mBuyHomeFurnitureDic = new Dictionary<int, UEHomeFurnitureObjBase>();
    Dictionary<int, UEHomeFurnitureObjBase> mPreviewHomeFurnitureDic = new Dictionary<int, UEHomeFurnitureObjBase>();
    /// <summary>
    /// Per-type state for single-fixed furniture. cacheFurnitureId is a newly created piece waiting
    /// for its model to load, and curentShowId is the piece currently on display. Either is -1 when
    /// empty. ChangeSingleFixedFurniture fills the cache, and ChangeFurnitureInTick moves it into
    /// curentShowId.
    /// </summary>
    public class SingleFixedDic
    {
        //当前缓存家具id，如果为1，curentShowId就是另一个家具的id，如果为2，curentShowId就是两个家具之外的另一个家具的id
        public int cacheFurnitureId;
        //当前显示家具id
        public int curentShowId;

        /// <summary>
        /// Init info of the last bought piece that ChangeFurnitureInTick promoted.
        /// ResetSingleFixedFurniture re-adds it through AddBuyFurniture when a single-fixed preview
        /// is dropped.
        /// </summary>
        public FurnitureInitInfo lastUseAndHaveBuyInfo;
    }

    //Tid唯一的家具（家具类型，某种家具）
    Dictionary<UEHomeFurnitureType, SingleFixedDic> mSingleFixedFurnitureDic = new Dictionary<UEHomeFurnitureType, SingleFixedDic>();

    /// <summary>
    /// Ids of bought normal pieces whose isDelayDelete() was true when added. DeleteDelayFurniture
    /// deletes them, reports them to the server and then empties the list.
    /// </summary>
    List<int> DelayDeleteList = new List<int>();

    /// <summary>
    /// Ids of normal pieces whose IsDelayPut() was true when added. DelayFurniturePutOut lifts
    /// them, and DelayFurniturePutIn puts them back or reports them, then clears the list.
    /// OnLeaveWorld also clears it.
    /// </summary>
    List<int> DelayPutIndexList = new List<int>();

    //预览家园家具index
    int PreviewHomeFurnitureIndex = PRIVIEW_INIT_NUM;

    /// <summary>
    /// Registers under the homeland-furniture manager id and creates the "HomeFurniture" GameObject
    /// that CreateFurnitureObj uses as the parent of every furniture object.
    /// </summary>
    public UEHomeFurnitureMan(UEWorld world)
        : base(world)
    {
        idManger = UEDefines.GAME_MANAGER.GM_HOMELAND_FURNITURE;
        ManObj = UEMonoTools.NewGameObject("HomeFurniture");
        // The container outlives scene loads, so furniture is removed explicitly by OnLeaveWorld
        // and not by the scene change.
        UnityEngine.Object.DontDestroyOnLoad(ManObj);
    }

    public int GetmPreviewHomeFurnitureDicNum()
    {
        return mPreviewHomeFurnitureDic.Count;
    }

    /// <summary>
    /// base.OnLeaveWorld runs in every case. Outside a home house the method returns false and
    /// leaves every dictionary untouched. Inside, it releases previews and then bought pieces,
    /// drops the single-fixed state and the delayed-put queue, and puts the camera back in game
    /// control.
    /// </summary>
    public override bool OnLeaveWorld()
    {
        base.OnLeaveWorld();

        if (!UEGlobal.isInHomeHouseInstance())
        {
            return false;
        }

        // Passing true makes single-fixed previews be released like any other preview. With false
        // they would go through ResetSingleFixedFurniture, which calls AddBuyFurniture and creates
        // furniture again during teardown.
        ReleasePreviewHomeFurniture(true);
        ReleaseBuyHomeFurniture();
        mSingleFixedFurnitureDic.Clear();

        DelayPutIndexList.Clear();

        if (UEGlobal.GetCamCtrlMan() != null)
        {
            UEGlobal.GetCamCtrlMan().SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME, true);
            UEGlobal.GetCamCtrlMan().GetGameCamCtrl().Reset();
        }

        return true;
    }

    /// <summary>
    /// Every selectable bought piece and then every selectable preview is tested. The loop does not
    /// stop at the first hit, so each object's RayTrace can update pTraceInfo. The result is true
    /// if any object reported a hit.
    /// </summary>
    public override bool RayTrace(UERayTrace pTraceInfo)
    {
        if (!UEGlobal.isInHomeHouseInstance())
        {
            return false;
        }

        bool bTrace = false;

        var homeFurnitureEnmuERator = mBuyHomeFurnitureDic.GetEnumerator();
        while (homeFurnitureEnmuERator.MoveNext())
        {
            UEHomeFurnitureObjBase HomeFurnitureObj = homeFurnitureEnmuERator.Current.Value;
            if (!HomeFurnitureObj.CanSelect())
                continue;

            // No break here: later objects still get their chance to record a hit in pTraceInfo.
            if (HomeFurnitureObj.RayTrace(pTraceInfo))
                bTrace = true;
        }

        var previewEnmuERator = mPreviewHomeFurnitureDic.GetEnumerator();
        while (previewEnmuERator.MoveNext())
        {
            UEHomeFurnitureObjBase previewFurnitureObj = previewEnmuERator.Current.Value;
            if (!previewFurnitureObj.CanSelect())
                continue;

            if (previewFurnitureObj.RayTrace(pTraceInfo))
                bTrace = true;
        }

        return bTrace;
    }

    /// <summary>
    /// Only bought pieces take part, and unlike RayTrace there is no CanSelect filter, so
    /// unselectable bought pieces can still report a brush hit.
    /// </summary>
    public override bool BrushTrace(BrushTraceInfo pTraceInfo)
    {
        if (!UEGlobal.isInHomeHouseInstance())
        {
            return false;
        }

        bool bTrace = false;
        var homeFurnitureEnmuERator = mBuyHomeFurnitureDic.GetEnumerator();
        while (homeFurnitureEnmuERator.MoveNext())
        {
            UEHomeFurnitureObjBase HomeFurnitureObj = homeFurnitureEnmuERator.Current.Value;
            if (HomeFurnitureObj.BrushTrace(pTraceInfo))
                bTrace = true;
        }

        return bTrace;

    }

    /// <summary>
    /// Only TOUCH_TAP is handled. The return value is true for every message, handled or not.
    /// </summary>
    public bool ProcessMessage(UEMsg msg)
    {
        switch (msg.id)
        {
            case (int)UEDefines.MSG.TOUCH_TAP:
                OnMsgTap(msg);
                break;
        }

        return true;
    }

    void OnMsgTap(UEMsg msg)
    {
        // The tap's screen position arrives in param1 and param2 as fixed-point values, which
        // Fix16ToFloat turns into pixels for ScreenPointToRay.
        Vector2 vPoint = new Vector2(UEMathUtil.Fix16ToFloat(msg.param1), UEMathUtil.Fix16ToFloat(msg.param2));

        Ray ray = BelraVexRoot.UECamera.Camera.ScreenPointToRay(vPoint);

        UETraceRt traceRt;

        // The ray is tested against both the nav mesh and furniture. A nav-mesh hit falls through
        // to an empty case, so only a furniture hit leads to a click. The hit's objectID is cast
        // to int and used as the furniture key.
        if (UECollision.RayTrace(ray.origin, ray.direction, UEDefines.RAY_TRACE_DIST, out traceRt, (uint)(UEDefines.COLLISION_RESULT.ER_NAV_MESH | UEDefines.COLLISION_RESULT.ER_HOME_FURNITURE)))
        {
            long mid = traceRt.objectID;

            uint result = traceRt.hitEntity;
            switch (result)
            {
                case (uint)UEDefines.COLLISION_RESULT.ER_HOME_FURNITURE:
                    ClickFurniture((int)mid);
                    break;
                case (uint)UEDefines.COLLISION_RESULT.ER_NAV_MESH:
                    break;
            }
        }
    }

    /// <summary>
    /// Looks the id up in both dictionaries through GetFurnitureObj. An id that matches no piece is
    /// silently ignored.
    /// </summary>
    public void ClickFurniture(int mid)
    {
        UEHomeFurnitureObjBase furniture = GetFurnitureObj(mid);
        if (furniture != null)
            furniture.OnClick();
    }

    /// <summary>
    /// True only when every bought piece of the seven structural types (the same set GetLogicType
    /// maps to SingleFixed) has an active entity with a transform. Pieces whose model failed to
    /// load are skipped. An empty dictionary gives false.
    /// </summary>
    public bool IsBaseFurnitureEntityInit()
    {
        if (mBuyHomeFurnitureDic != null && mBuyHomeFurnitureDic.Count > 0)
        {
            bool Ret = false;
            var mBuyHomeFurnitureDicERator = mBuyHomeFurnitureDic.GetEnumerator();
            while (mBuyHomeFurnitureDicERator.MoveNext())
            {
                UEHomeFurnitureObjBase furniture = mBuyHomeFurnitureDicERator.Current.Value;

                //特判。模型加载错误的
                if (furniture != null && furniture.isModelLoadErr)
                {
                    continue;
                }

                // For example, with WALL loaded and DOOR still without an entity, Ret becomes true
                // and the method returns false. The loop keeps going after the first miss, but the
                // result is the same.
                if (furniture.type == UEHomeFurnitureType.CEILING ||
                    furniture.type == UEHomeFurnitureType.DOOR ||
                    furniture.type == UEHomeFurnitureType.DROPLIGHT ||
                    furniture.type == UEHomeFurnitureType.FIREPLACE ||
                    furniture.type == UEHomeFurnitureType.FLOOR ||
                    furniture.type == UEHomeFurnitureType.WALL ||
                    furniture.type == UEHomeFurnitureType.WINDOW
                    )
                {
                    if (furniture.GetActiveEntity() == null || furniture.GetActiveEntity().transform == null)
                    {
                        Ret = true;
                    }
                }
            }
            return !Ret;
        }
        return false;
    }

    /// <summary>
    /// Like IsBaseFurnitureEntityInit but covers every type and returns false at the first piece
    /// with no entity. Null and load-error entries are skipped. An empty dictionary still gives
    /// false, so "all loaded" is never reported before any bought furniture exists.
    /// </summary>
    public bool IsAllFurnitureEntityInit()
    {
        if (mBuyHomeFurnitureDic != null && mBuyHomeFurnitureDic.Count > 0)
        {
            var mBuyHomeFurnitureDicERator = mBuyHomeFurnitureDic.GetEnumerator();
            while (mBuyHomeFurnitureDicERator.MoveNext())
            {
                UEHomeFurnitureObjBase furniture = mBuyHomeFurnitureDicERator.Current.Value;

                //特判。模型加载错误的
                if (furniture == null || furniture.isModelLoadErr)
                {
                    continue;
                }

                if (furniture.GetActiveEntity() == null || furniture.GetActiveEntity().transform == null)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    //在已经购买和未购买里面都找一遍
    public UEHomeFurnitureObjBase GetFurnitureObj(int index)
    {
        UEHomeFurnitureObjBase furniture = GetHaveBuyFurniture(index);
        if (furniture != null)
        {
            return furniture;
        }
        else
        {
            furniture = GetPreviewFurniture(index);
            if (furniture != null)
            {
                return furniture;
            }
        }

        return null;
    }

    //获得已经购买的家具
    UEHomeFurnitureObjBase GetHaveBuyFurniture(int index)
    {
        UEHomeFurnitureObjBase furniture;
        if (mBuyHomeFurnitureDic != null && mBuyHomeFurnitureDic.TryGetValue(index, out furniture))
        {
            return furniture;
        }
        return null;
    }

    //获得预览的家具
    UEHomeFurnitureObjBase GetPreviewFurniture(int index)
    {
        UEHomeFurnitureObjBase furniture;
        if (mPreviewHomeFurnitureDic != null && mPreviewHomeFurnitureDic.TryGetValue(index, out furniture))
        {
            return furniture;
        }
        return null;
    }

    //删除家具
    public void DeleteFurnitureByIndex(int index)
    {
        UEHomeFurnitureObjBase furniture;
        if (mBuyHomeFurnitureDic != null && mBuyHomeFurnitureDic.TryGetValue(index, out furniture))
        {
            furniture.Release();
            mBuyHomeFurnitureDic.Remove(index);
        }

        UEHomeFurnitureObjBase furniturePreview;
        if (mPreviewHomeFurnitureDic != null && mPreviewHomeFurnitureDic.TryGetValue(index, out furniturePreview))
        {
            furniturePreview.Release();
            mPreviewHomeFurnitureDic.Remove(index);
        }
    }

    //设置家具位置
    public void SetFurniturePos(FurnitureInitInfo info)
    {
        UEHomeFurnitureObjBase furniture;
        // find buy furniture in list
        if (mBuyHomeFurnitureDic != null && mBuyHomeFurnitureDic.TryGetValue(info.mid, out furniture))
        {
            if (furniture is UEHomeFurnitureNormal)
            {
                UEHomeFurnitureNormal fbFurniture = (UEHomeFurnitureNormal)furniture;
                fbFurniture.isSelected = false;
                fbFurniture.PutFurniture(false);
                fbFurniture.SetCellXZ(info.cellX, info.cellZ);
                fbFurniture.PutFurniture(true);
            }
        }
    }

    //判断是不是Single类型的家具
    public bool isSingleFixedFurniture(uint Tid)
    {
        DATA_TYPE tp;
        DataMan dataMan = UEGlobal.GetDataMan();
        FURNITURE_CONFIG furnitureConfig = dataMan.GetData((uint)Tid, ID_SPACE.ID_SPACE_CONFIG, out tp) as FURNITURE_CONFIG;
        if (furnitureConfig != null)
        {
            UEHomeFurnitureType type = (UEHomeFurnitureType)furnitureConfig.furniture_type;
            if (GetLogicType(type) == FurnitureLogicType.SingleFixed)
            {
                return true;
            }
        }

        return false;
    }

    //判断单人家具是否正在使用
    public bool isCurrentUsingSingleFixed(uint Tid)
    {
        DATA_TYPE tp;
        DataMan dataMan = UEGlobal.GetDataMan();
        FURNITURE_CONFIG furnitureConfig = dataMan.GetData((uint)Tid, ID_SPACE.ID_SPACE_CONFIG, out tp) as FURNITURE_CONFIG;
        if (furnitureConfig != null)
        {
            UEHomeFurnitureType type = (UEHomeFurnitureType)furnitureConfig.furniture_type;
            if (GetLogicType(type) == FurnitureLogicType.SingleFixed && mSingleFixedFurnitureDic != null && mSingleFixedFurnitureDic.ContainsKey(type) && mSingleFixedFurnitureDic[type] != null)
            {
                UEHomeFurnitureSingleFixed fu1 = GetFurnitureObj(mSingleFixedFurnitureDic[type].curentShowId) as UEHomeFurnitureSingleFixed;
                if (fu1 != null && fu1.TID == Tid)
                {
                    return true;
                }

                UEHomeFurnitureSingleFixed fu2 = GetFurnitureObj(mSingleFixedFurnitureDic[type].cacheFurnitureId) as UEHomeFurnitureSingleFixed;
                if (fu2 != null && fu2.TID == Tid)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // 添加家园预览家具
    public int AddPreviewFurniture(FurnitureInitInfo info)
    {
        if (UEGlobal.GetHomeCellMan() == null || info == null)
        {
            return 0;
        }
        //重新分配index
        info.mid = CreateTemFurnitureIndex();
        UEHomeFurnitureObjBase furnitureObj = CreateFurnitureObj(info);

        if (furnitureObj != null)
        {
            furnitureObj.isBuy = false;
            mPreviewHomeFurnitureDic.Add(info.mid, furnitureObj);
            //如果预览引起了家具删除，把那个家具删掉
            UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId, false);
            UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId = -1;

            //如果预览引起了家具回收，把那个家具收回
            UEHomeFurnitureNormal fuNormal = GetFurnitureObj(UEGlobal.GetHomeCellMan().PullbackFurniture) as UEHomeFurnitureNormal;
            if (fuNormal != null)
            {
                if (!fuNormal.isLegal())
                {
                    UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().PullbackFurniture, false);
                }
            }
            UEGlobal.GetHomeCellMan().PullbackFurniture = -1;

            UEHomeFurnitureSingleFixed singleFurniture = furnitureObj as UEHomeFurnitureSingleFixed;
            if (singleFurniture != null)
            {
                ChangeSingleFixedFurniture(singleFurniture);
            }
        }
        return info.mid;
    }

    // 添加家园已购买家具
    //DeleteIllegal=false ：更换、替换预览过后，删除非法的家具
    //DeleteIllegal=true : 直接购买自动删除，不存盘，不发给服务器，已存盘的家具类型全是合法的，非法的都删了。
    public void AddBuyFurniture(FurnitureInitInfo info, bool DeleteIllegal = false)
    {
        if (UEGlobal.GetHomeCellMan() == null || UEGlobal.GetHomelandMan() == null)
        {
            return;
        }

        DATA_TYPE tp;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
        {
            return;
        }
        FURNITURE_CONFIG furnitureConfig = dataMan.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out tp) as FURNITURE_CONFIG;
        if (furnitureConfig == null)
        {
            return;
        }

        UEHomeFurnitureType type = (UEHomeFurnitureType)furnitureConfig.furniture_type;
        if (GetLogicType(type) == FurnitureLogicType.SingleFixed && mSingleFixedFurnitureDic != null && mSingleFixedFurnitureDic.ContainsKey(type) && mSingleFixedFurnitureDic[type] != null)
        {
            // For example, with WALL showing id 5 and cache holding preview 10003, re-adding id 5
            // deletes 10003, sets the cache to -1 and returns, so wall 5 stays on display.
            // ResetSingleFixedFurniture relies on this path.
            if (mSingleFixedFurnitureDic[type].curentShowId == info.mid)
            {
                //单人家具，收回的家具正是当前显示的家具   替换更换失败
                int mid = mSingleFixedFurnitureDic[type].cacheFurnitureId;
                if (mid != info.mid)
                {
                    DeleteFurnitureByIndex(mid);
                    mSingleFixedFurnitureDic[type].cacheFurnitureId = -1;
                }
                return;
            }
        }

        UEHomeFurnitureObjBase furnitureObj = CreateFurnitureObj(info);
        if (furnitureObj != null)
        {
            furnitureObj.isBuy = true;
            // The old object under the same id is released before its slot is overwritten. Without
            // that, it would lose its place in this dictionary while still holding its resources.
            if (mBuyHomeFurnitureDic.ContainsKey(info.mid))
            {
                mBuyHomeFurnitureDic[info.mid].Release();
                mBuyHomeFurnitureDic[info.mid] = furnitureObj;
            }
            else
                mBuyHomeFurnitureDic.Add(info.mid, furnitureObj);

            //如果当前更换的家具引起了家具删除，把那个家具删掉
            UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId, false);
            UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId = -1;

            //如果预览引起了家具回收，把那个家具收回
            UEHomeFurnitureNormal fuNormal = GetFurnitureObj(UEGlobal.GetHomeCellMan().PullbackFurniture) as UEHomeFurnitureNormal;
            if (fuNormal != null)
            {
                if (!fuNormal.isLegal())
                {
                    UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().PullbackFurniture, false);
                }
            }
            UEGlobal.GetHomeCellMan().PullbackFurniture = -1;


            if (furnitureObj is UEHomeFurnitureNormal)
            {
                UEHomeFurnitureNormal furniture = furnitureObj as UEHomeFurnitureNormal;
                bool bReturnPutOut = false;
                // Only with DeleteIllegal set is an illegal normal piece sent back. A put message
                // with zero cell, zero direction and false is sent for its id and tid, and an
                // error notice names the piece. The object is still kept in mBuyHomeFurnitureDic
                // here.
                if (DeleteIllegal && !furniture.isLegal()) //如果不合法
                {
                    bReturnPutOut = true;
                }

                if (bReturnPutOut)
                {
                    //收回。 后来为了提高体验，不管服务器有没有 这个家具都发个10的消息，
                    UEC2SCmd.PutFurniture(furnitureObj.MID, 0, 0, 0, false, (int)furnitureObj.TID);
                    UEGlobal.ShowNotify(String.Format(UEGlobal.GetString("HOME_DECORATION_PUT_ERR_POISITION"), furnitureConfig.name), DlgTipMan.MessageType.ERROR);
                }
                else
                {
                    // Otherwise the piece is put into its cell, then queued for a delayed put or
                    // delayed delete when its own flags ask for it.
                    furniture.PutFurniture(true);
                    if (furniture.IsDelayPut() && UEGlobal.GetFurnitureMan() != null)//延迟放置
                    { UEGlobal.GetFurnitureMan().AddInDelayPutIndexList(furnitureObj.MID); }
                    if (furniture.isDelayDelete() && UEGlobal.GetFurnitureMan() != null)//延迟删除
                    { UEGlobal.GetFurnitureMan().AddInDelayDeleteList(furnitureObj.MID); }
                }
            }

            // Single-fixed bought pieces go through the same cache step as previews and are shown
            // only after ChangeFurnitureInTick promotes them.
            UEHomeFurnitureSingleFixed singleFurniture = furnitureObj as UEHomeFurnitureSingleFixed;
            if (singleFurniture != null)
            {
                ChangeSingleFixedFurniture(singleFurniture);
            }
        }
    }

    //获取单人型家具
    public UEHomeFurnitureSingleFixed GetSingleFixedFurnitureByType(UEHomeFurnitureType type)
    {
        if (mSingleFixedFurnitureDic.ContainsKey(type) && mSingleFixedFurnitureDic[type] != null)
        {
            return GetFurnitureObj(mSingleFixedFurnitureDic[type].curentShowId) as UEHomeFurnitureSingleFixed;
        }
        return null;
    }

    /// <summary>
    /// Re-adds the type's last bought piece through AddBuyFurniture with DeleteIllegal false. The
    /// return value is always null.
    /// </summary>
    public UEHomeFurnitureSingleFixed ResetSingleFixedFurniture(UEHomeFurnitureType type)
    {
        if (mSingleFixedFurnitureDic.ContainsKey(type) && mSingleFixedFurnitureDic[type].lastUseAndHaveBuyInfo != null)
        {
            AddBuyFurniture(mSingleFixedFurnitureDic[type].lastUseAndHaveBuyInfo, false);
        }
        return null;
    }

    //切换单人家具
    void ChangeSingleFixedFurniture(UEHomeFurnitureSingleFixed Obj)
    {
        if (Obj != null)
        {
            SingleFixedDic dic;

            if (!mSingleFixedFurnitureDic.TryGetValue(Obj.type, out dic))
            {
                dic = new SingleFixedDic();
                dic.cacheFurnitureId = -1;
                dic.curentShowId = -1;
                dic.lastUseAndHaveBuyInfo = null;
                mSingleFixedFurnitureDic.Add(Obj.type, dic);
            }

            int cache = mSingleFixedFurnitureDic[Obj.type].cacheFurnitureId;
            if (cache != Obj.MID)
            {
                DeleteFurnitureByIndex(cache);
                mSingleFixedFurnitureDic[Obj.type].cacheFurnitureId = Obj.MID;
            }
        }
    }

    //切换单人家具
    void ChangeFurnitureInTick()
    {
        var enmuERator = mSingleFixedFurnitureDic.GetEnumerator();
        while (enmuERator.MoveNext())
        {
            int cache = enmuERator.Current.Value.cacheFurnitureId;
            UEHomeFurnitureSingleFixed Obj = GetFurnitureObj(cache) as UEHomeFurnitureSingleFixed;
            if (Obj != null)
            {
                if (Obj.mModelInited && Obj.GetActiveEntity() != null && Obj.mModelLoadAll)
                {
                    if (Obj.isBuy && mSingleFixedFurnitureDic != null && mSingleFixedFurnitureDic[Obj.type] != null)
                    {
                        mSingleFixedFurnitureDic[Obj.type].lastUseAndHaveBuyInfo = Obj.GetFurnitureInitInfo();
                    }

                    if (mSingleFixedFurnitureDic != null && mSingleFixedFurnitureDic[Obj.type] != null)
                    {
                        int cur = mSingleFixedFurnitureDic[Obj.type].curentShowId;
                        if (cache != cur)
                        {
                            // DeleteFurnitureByIndex changes only the bought and preview
                            // dictionaries, and only fields of the SingleFixedDic values change
                            // here, so enumerating mSingleFixedFurnitureDic stays valid. A first
                            // promotion passes -1, which deletes nothing.
                            DeleteFurnitureByIndex(cur);
                        }
                        mSingleFixedFurnitureDic[Obj.type].cacheFurnitureId = -1;
                        mSingleFixedFurnitureDic[Obj.type].curentShowId = Obj.MID;
                    }
                }
            }
        }
    }

    //释放预览家园家具
    public void ReleasePreviewHomeFurniture(bool leaveWorld = false)
    {
        List<int> RealDic = new List<int>();

        var enmuERator = mPreviewHomeFurnitureDic.ToList().GetEnumerator();
        while (enmuERator.MoveNext())
        {
            if (!mPreviewHomeFurnitureDic.ContainsKey(enmuERator.Current.Key))
                continue;
            //释放前先判断是不是单人型家具，如果是就loadnormal
            bool isFua = false;
            UEHomeFurnitureType FuType = UEHomeFurnitureType.ERROR;

            if (!leaveWorld)
            {
                UEHomeFurnitureSingleFixed fu = enmuERator.Current.Value as UEHomeFurnitureSingleFixed;
                if (fu != null)
                {
                    isFua = true;
                    FuType = fu.type;
                }
            }

            if (isFua)
            {
                // Traced with last bought id 5. If preview 10001 is still cached,
                // AddBuyFurniture(5) finds 5 displayed and deletes 10001. If 10001 is displayed, 5
                // is re-created, cached and later promoted, which deletes 10001. If there is no
                // recorded info, nothing happens and the preview stays.
                ResetSingleFixedFurniture(FuType);
            }
            else
            {
                enmuERator.Current.Value.Release();
                RealDic.Add(enmuERator.Current.Value.MID);
            }
        }

        // Keys are removed only after the loop so the snapshot and the live dictionary do not get
        // out of step during iteration.
        for (int i = 0; i < RealDic.Count; i++)
        {
            mPreviewHomeFurnitureDic.Remove(RealDic[i]);
        }
    }

    //释放购买完整的家园家具
    public void ReleaseBuyHomeFurniture()
    {
        var enmuERator = mBuyHomeFurnitureDic.GetEnumerator();
        while (enmuERator.MoveNext())
        {
            enmuERator.Current.Value.Release();
        }
        mBuyHomeFurnitureDic.Clear();
    }

    //获得预览index
    int CreateTemFurnitureIndex()
    {
        return PreviewHomeFurnitureIndex++;
    }

    //服务端装回unity
    public UEHomeFurnitureObjBase CreateFurnitureObj(FurnitureInitInfo info)
    {
        DATA_TYPE tp;
        UEHomeFurnitureObjBase furnitureObj = null;
        if (UEGlobal.GetDataMan() != null && info != null)
        {
            FURNITURE_CONFIG furnitureConfig = UEGlobal.GetDataMan().GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out tp) as FURNITURE_CONFIG;
            if (furnitureConfig != null)
            {
                switch (GetLogicType((UEHomeFurnitureType)furnitureConfig.furniture_type))
                {
                    case FurnitureLogicType.Normal:
                        furnitureObj = new UEHomeFurnitureNormal(this);
                        break;
                    case FurnitureLogicType.SingleFixed:
                        furnitureObj = new UEHomeFurnitureSingleFixed(this);
                        break;
                    default:
                        UELogMan.LogError("Wrong UEHomeFurnitureObj type: " + (UEHomeFurnitureType)furnitureConfig.furniture_type);
                        break;
                }

                if (furnitureObj == null)
                    return null;

                furnitureObj.SetParent(ManObj.transform);
                furnitureObj.BornStamp = masterWorld.GetBornStamp();

                if (furnitureObj.Init(info) == false)
                {
                    UELogMan.LogError("UEHomeFurnitureMan::CreateFurnitureObj Error!");
                    return null;
                }
            }
        }

        return furnitureObj;
    }
    //逻辑帧
    public override void Tick(uint deltime)
    {
        if (!UEGlobal.isInHomeHouseInstance())
        {
            return;
        }

        var BenchmarkEnmuERator = mBuyHomeFurnitureDic.GetEnumerator();
        while (BenchmarkEnmuERator.MoveNext())
        {
            if (BenchmarkEnmuERator.Current.Value != null)
                BenchmarkEnmuERator.Current.Value.Tick(deltime);
        }

        var previewEnmuERator = mPreviewHomeFurnitureDic.GetEnumerator();
        while (previewEnmuERator.MoveNext())
        {
            if (previewEnmuERator.Current.Value != null)
                previewEnmuERator.Current.Value.Tick(deltime);
        }
        ChangeFurnitureInTick();

        base.Tick(deltime);
    }

    //根据家具的类型获取家具的逻辑类型
    public static FurnitureLogicType GetLogicType(UEHomeFurnitureType type)
    {
        switch (type)
        {
            case UEHomeFurnitureType.NORMAL:
            case UEHomeFurnitureType.MURAL:
            case UEHomeFurnitureType.CARPET:
                return FurnitureLogicType.Normal;
            case UEHomeFurnitureType.DROPLIGHT:
            case UEHomeFurnitureType.FIREPLACE:
            case UEHomeFurnitureType.WALL:
            case UEHomeFurnitureType.CEILING:
            case UEHomeFurnitureType.FLOOR:
            case UEHomeFurnitureType.WINDOW:
            case UEHomeFurnitureType.DOOR:
                return FurnitureLogicType.SingleFixed;
            default:
                return FurnitureLogicType.Error;
        }
    }

    //在AddBuy中保存了Preview的家具  //公共家具不会出现在这里
    //获得当前家园内预览的，是否全部可买的CMD消息
    public List<UEGSC2SBuyFurniture.BuyInfo> GetBuyAllCmdInfo(out List<int> preivewLst)
    {
        preivewLst = new List<int>();
        List<UEGSC2SBuyFurniture.BuyInfo> Ret = new List<UEGSC2SBuyFurniture.BuyInfo>();

        var previewEnmuERator = mPreviewHomeFurnitureDic.GetEnumerator();
        while (previewEnmuERator.MoveNext())
        {
            UEHomeFurnitureObjBase previewFurnitureObj = previewEnmuERator.Current.Value;
            if (previewFurnitureObj != null)
            {
                FURNITURE_CONFIG furnitureConfig = previewFurnitureObj.mFurnitureConfig;
                if (furnitureConfig != null)
                {
                    if (furnitureConfig.buy_type == 0 ||
                        furnitureConfig.buy_type == 1 ||
                        furnitureConfig.buy_type == 2)
                    {
                        UEGSC2SBuyFurniture.BuyInfo PerInfo = new UEGSC2SBuyFurniture.BuyInfo();

                        PerInfo.statu = 1;
                        PerInfo.tid = (int)previewFurnitureObj.TID;

                        UEHomeFurnitureNormal normalFu = previewFurnitureObj as UEHomeFurnitureNormal;
                        if (normalFu != null)
                        {
                            if (normalFu.CanOneKeyBuy())        //缓存购买成功的家具id
                            {
                                PerInfo.cellX = normalFu.CellX;
                                PerInfo.cellZ = normalFu.CellZ;
                                PerInfo.dir = (int)normalFu.dirType;
                                PerInfo.previewId = normalFu.MID;

                                preivewLst.Add(normalFu.MID);
                                Ret.Add(PerInfo);
                            }
                        }
                        else
                        {
                            Ret.Add(PerInfo);
                        } 
                    }
                   
                }
            }
        }

        return Ret;
    }

    //获得当前家园内预览的家具
    public List<int> GetPreviewHomeFurnitureList()
    {
        if (mPreviewHomeFurnitureDic != null && mPreviewHomeFurnitureDic.Keys != null)
        {
            return mPreviewHomeFurnitureDic.Keys.ToList();
        }
        return null;

    }

    //把家具收回到背包里面 （根据给的list)
    public void DelayFurniturePutOutByList(List<int> DelayList)
    {
        for (int i = 0; i < DelayList.Count; ++i)
        {
            UEHomeFurnitureNormal curFur = GetFurnitureObj(DelayList[i]) as UEHomeFurnitureNormal;
            if (curFur != null)
            {
                curFur.PutFurniture(false);
            }
        }
    }

    //定时更新购买过的家具到家园里
    public void DelayFurniturePutInByList(List<int> DelayList)
    {
        List<UEGSC2SPutFurniture.PutFurniture> SendTolist = new List<UEGSC2SPutFurniture.PutFurniture>();
        for (int i = 0; i < DelayList.Count; ++i)
        {
            UEHomeFurnitureNormal curFur = GetFurnitureObj(DelayList[i]) as UEHomeFurnitureNormal;
            if (curFur != null)
            {
                if (curFur.isBuy) //家园里放置，存里面。
                {
                    UEGSC2SPutFurniture.PutFurniture perin = new UEGSC2SPutFurniture.PutFurniture();
                    perin.index = curFur.MID;
                    perin.dir = (int)curFur.dirType;
                    perin.cellX = curFur.CellX;
                    perin.cellZ = curFur.CellZ;
                    perin.statu = 1;
                    perin.tid = (int)curFur.TID;
                    SendTolist.Add(perin);
                }
                else //没买
                {
                    curFur.PutFurniture(true);
                }
            }
        }
        // The batch is sent even when it is empty.
        UEC2SCmd.PutFurnitureLst(SendTolist);
    }


    public void AddInDelayPutIndexList(int id)
    {
        DelayPutIndexList.Add(id);
    }

    /// <summary>
    /// The same lift as DelayFurniturePutOutByList over the queued ids. The queue is kept, so a
    /// following DelayFurniturePutIn sees the same ids. Call this one first.
    /// </summary>
    public void DelayFurniturePutOut()
    {
        for (int i = 0; i < DelayPutIndexList.Count; ++i)
        {
            UEHomeFurnitureNormal curFur = GetFurnitureObj(DelayPutIndexList[i]) as UEHomeFurnitureNormal;
            if (curFur != null)
            {
                curFur.PutFurniture(false);
            }
        }
    }

    /// <summary>
    /// Puts back or reports the queued pieces the same way as DelayFurniturePutInByList, then
    /// empties the queue.
    /// </summary>
    public void DelayFurniturePutIn()
    {
        List<UEGSC2SPutFurniture.PutFurniture> SendTolist = new List<UEGSC2SPutFurniture.PutFurniture>();
        for (int i = 0; i < DelayPutIndexList.Count; ++i)
        {
            UEHomeFurnitureNormal curFur = GetFurnitureObj(DelayPutIndexList[i]) as UEHomeFurnitureNormal;
            if (curFur != null)
            {
                if (curFur.isBuy) //家园里放置，存里面。
                {
                    UEGSC2SPutFurniture.PutFurniture perin = new UEGSC2SPutFurniture.PutFurniture();
                    perin.index = curFur.MID;
                    perin.dir = (int)curFur.dirType;
                    perin.cellX = curFur.CellX;
                    perin.cellZ = curFur.CellZ;
                    perin.statu = 1;
                    perin.tid = (int)curFur.TID;
                    SendTolist.Add(perin);
                }
                else //没买
                {
                    curFur.PutFurniture(true);
                }
            }
        }
        UEC2SCmd.PutFurnitureLst(SendTolist);
        DelayPutIndexList.Clear();
    }


    public void AddInDelayDeleteList(int id)
    {
        DelayDeleteList.Add(id);
    }

    /// <summary>
    /// List.Remove drops only the first match, and AddInDelayDeleteList does not skip duplicates,
    /// so an id queued twice needs two removals.
    /// </summary>
    public void RemoveInDelayDeleteList(int id)
    {
        DelayDeleteList.Remove(id);
    }

    //定时更新购买过的家具到家园里  
    public void DeleteDelayFurniture()
    {
        List<UEGSC2SPutFurniture.PutFurniture> SendTolist = new List<UEGSC2SPutFurniture.PutFurniture>();
        for (int i = 0; i < DelayDeleteList.Count; ++i)
        {
            UEHomeFurnitureNormal curFur = GetFurnitureObj(DelayDeleteList[i]) as UEHomeFurnitureNormal;
            if (curFur != null && curFur.isBuy)
            {
                DeleteFurnitureByIndex(DelayDeleteList[i]);
                UEGSC2SPutFurniture.PutFurniture perin = new UEGSC2SPutFurniture.PutFurniture();
                perin.index = curFur.MID;
                perin.dir = (int)curFur.dirType;
                perin.cellX = curFur.CellX;
                perin.cellZ = curFur.CellZ;
                perin.statu = 0;
                perin.tid = (int)curFur.TID;
                SendTolist.Add(perin);
            }
        }
        UEC2SCmd.PutFurnitureLst(SendTolist);
        DelayDeleteList.Clear();
    }

    /// <summary>
    /// Collects TIDs of bought pieces that have a config. Several pieces sharing a TID give
    /// repeated entries.
    /// </summary>
    public List<uint> GetHaveBuyFurnitureTid()
    {
        List<uint> Ret = new List<uint>();

        var BenchmarkEnmuERator = mBuyHomeFurnitureDic.GetEnumerator();
        while (BenchmarkEnmuERator.MoveNext())
        {
            if (BenchmarkEnmuERator.Current.Value != null)
            {
                if (BenchmarkEnmuERator.Current.Value.mFurnitureConfig != null)
                    Ret.Add(BenchmarkEnmuERator.Current.Value.TID);
            }
        }

        return Ret;
    }

    //debug信息渲染
    public void DebugRender(bool bdebug)
    {
        var BenchmarkEnmuERator = mBuyHomeFurnitureDic.GetEnumerator();
        while (BenchmarkEnmuERator.MoveNext())
        {
            if (BenchmarkEnmuERator.Current.Value != null)
                BenchmarkEnmuERator.Current.Value.DebugRender(bdebug);
        }

        var previewEnmuERator = mPreviewHomeFurnitureDic.GetEnumerator();
        while (previewEnmuERator.MoveNext())
        {
            if (previewEnmuERator.Current.Value != null)
                previewEnmuERator.Current.Value.DebugRender(bdebug);
        }
    }

    //删除所有不及格的家具
    public void ResetIllLegalFurniture()
    {
        UEHomeCellMan homeMan = UEGlobal.GetHomeCellMan();
        if (homeMan != null)
        {
            var BenchmarkEnmuERator = mBuyHomeFurnitureDic.ToList().GetEnumerator();
            while (BenchmarkEnmuERator.MoveNext())
            {
                if (BenchmarkEnmuERator.Current.Value != null)
                {
                    UEHomeFurnitureNormal fuNor = BenchmarkEnmuERator.Current.Value as UEHomeFurnitureNormal;
                    if (fuNor != null && !fuNor.isLegal())
                    {
                        UEGlobal.GetFurnitureMan().DeleteFurnitureByIndex(fuNor.MID);
                        UEC2SCmd.PutFurniture(fuNor.MID, 0, 0, 0, false, (int)fuNor.TID);
                    }
                }
            }
        }
    }

}
