/*
 * Owns one game world: it looks up the instance configuration, asks the root scene to load,
 * creates the per-type object managers, and starts ticking them once the scene calls back into
 * AfterLoad. Init must run before LoadWorld, and Tick stays idle until AfterLoad has marked the
 * world loaded; Release undoes these steps and unloads the scene. Each frame Tick drives a timed
 * region check. It compares the host player's regions with the last known set and fires enter and
 * leave events, league-activity hooks and new-task notices. Height, ray, path, camera and
 * dynamic-building requests are forwarded to the scene or the managers, mostly returning null,
 * false or a fallback when no scene is held.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UEPlatform;
using BelraVex;

/// <summary>
/// Holds the manager array, the region-tracking lists and the debug flag bits for one world;
/// callers drive it through Init, LoadWorld, Tick each frame and finally Release.
/// </summary>
public class UEWorld
{
#region variables
        private UEGameRun mGameRun;
        private WorldType mWorldType;
        /// <summary>
        /// Counter handed out by GetBornStamp; it starts at 0 and is advanced nowhere else.
        /// </summary>
        private uint mBornStamp;

        /// <summary>
        /// Taken from BelraVexRoot.Scene in LoadWorld and null before that, so most query methods
        /// below test it and return a fallback instead of calling into the scene.
        /// </summary>
        private UEScene mScene;
        // ------------------------------------------------------------------------
        // scene event router
        // ------------------------------------------------------------------------
        private UECounter mCntRegionQuickCheck = null;  // 1 second test counter
        /// <summary>
        /// Both counters are advanced by TickRegionInfo with the frame time in milliseconds; the
        /// constructor sets their periods to 1000 and 3000, so the region diff runs on the shorter
        /// one and the region task re-check on the longer one.
        /// </summary>
        private UECounter mCntRegionSlowCheck = null;   // 3 second test counter

        // region events
        private List<UEScnDataRegion> curInRegions = new List<UEScnDataRegion>();
        /// <summary>
        /// newInRegions is scratch that the scene fills with the regions containing the sampled
        /// position; curInRegions, declared above it, is the last committed set, replaced only in
        /// CalcCurRegionDiff when a difference is found, and is the source for IsInRegion and the
        /// other membership queries.
        /// </summary>
        private List<UEScnDataRegion> newInRegions = new List<UEScnDataRegion>();
        // <summary> 用于防止gc，临时计算周边的关联event，增加性能 </summary>
        private List<UEScnDataRegion> mTmpEnterRegions = new List<UEScnDataRegion>();
        /// <summary>
        /// Both temp lists are cleared at the start of each diff and then handed to the enter and
        /// leave routines, so their contents are only meaningful until the next quick check.
        /// </summary>
        private List<UEScnDataRegion> mTmpLeaveRegions = new List<UEScnDataRegion>();
        public LineRenderer lineRender;
        /// <summary>
        /// Built in the constructor around this world; it runs each region event and supplies the
        /// request check used when the scene collects regions.
        /// </summary>
        private UEWorldEvent mWorldEventHandler = null;

        // scene var info
        public Dictionary<int, int> sceneVarInfo = new Dictionary<int, int>(); // 场景中的变量

        // ------------------------------------------------------------------------
        // end
        // ------------------------------------------------------------------------

        private int _IsDebug = 0;
        /// <summary>
        /// Realtime stamp taken at the start of LoadWorld; AfterLoad subtracts it from the current
        /// time to log how long the load took.
        /// </summary>
        float mLoadTime;
#endregion

#region public variables

        /// <summary> managers </summary>
        protected UEManager[] mLstManagers = null;

#endregion

#region functions public
        /// <summary>
        /// Only allocates state: the manager array gets one slot per MAN_TYPE, but every slot stays
        /// null until Init calls CreateManagers, and InstanceID is -1 until Init assigns it.
        /// </summary>
        public UEWorld(WorldType worldType, UEGameRun gameRun)
        {
                mWorldType = worldType;
                mGameRun = gameRun;

                mLstManagers = new UEManager[UEManager.MAN_TYPE.COUNT];

                mCntRegionQuickCheck = new UECounter();
                mCntRegionQuickCheck.period = 1000;
                mCntRegionQuickCheck.Reset(false);

                mCntRegionSlowCheck = new UECounter();
                mCntRegionSlowCheck.period = 3000;
                mCntRegionSlowCheck.Reset(false);

                curInRegions.Clear();
                newInRegions.Clear();

                mWorldEventHandler = new UEWorldEvent(this);

                this.InstanceID = -1;
                WorldLoaded = false;
        }

        /// <summary> 世界ID（InstanceID） </summary>
        public int InstanceID
        {
                // Assigned by Init before the configuration lookup, so it keeps the requested id
                // even when Init returns false.
                get;
                set;
        }

        /// <summary> 世界的配置信息 </summary>
        public InstanceInfo InstInfo
        {
                // Null until Init finds a configuration; LoadWorld refuses to run without it, and
                // AfterLoad and InitEnvironment read the path, music and shadow settings from it.
                get;
                private set;
        }

        /// <summary> 场景是否已经完整加载（包括数据） </summary>
        public bool WorldLoaded
        {
                // Set true only in AfterLoad; it makes LoadWorld refuse a second load and keeps
                // Tick idle until the scene has finished loading.
                get;
                private set;
        }

        /// <summary> 是否显示地表或天空盒调试框 </summary>
        public UEDebugRender DebugRect
        {
                // When non-null, Tick calls its Update once per frame.
                get;
                set;
        }

        /// <summary> 获得一个出生编号 </summary>
        /// <returns></returns>
        public uint GetBornStamp()
        {
                // Post-increment hands out the current value and then advances it: the first call
                // returns 0, the next 1, and past the uint maximum it wraps back to 0 under
                // default unchecked arithmetic.
                return mBornStamp++;
        }

        /// <summary> 获取地表碰撞对象 </summary>
        public UECollideHMap GetCollideHMap()
        {
                // Null both before a scene is held and when the scene has no terrain, so callers
                // must handle a missing collision map.
                if (mScene == null || mScene.Terrain == null)
                    return null;

                return mScene.Terrain.CollideHMap;
        }

        /// <summary> init world info </summary>
        /// <param name="instid">instance id</param>
        /// <returns>true if success</returns>
        public bool Init(int instid)
        {
                // The id is stored first; a missing instance config table or no entry for this id
                // leaves InstInfo null and returns false before the load hook or any manager is
                // set up.
                this.InstanceID = instid;
                UEInstance conf = UEGlobal.GetInsanceConf();
                this.InstInfo = conf == null ? null : conf.GetInstanceInfo(this.InstanceID);
                if (this.InstInfo == null)
                        return false;

                // Hooking AfterLoad here, before LoadWorld issues the request, lets the scene call
                // back into this world when loading completes; Release clears the hook again.
                BelraVexRoot.Scene.OnEnterScene = AfterLoad;

                // Managers exist from here on, although Tick still skips them until WorldLoaded is
                // set.
                CreateManagers();

                return true;
        }

        public bool LoadWorld(bool resetdata)
        {
                // Only requests the load and returns true; completion is reported later through
                // AfterLoad. It fails without side effects when already loaded or when Init found
                // no instance info.
                if(WorldLoaded)
                {
                        UELogMan.LogError("scene couldn't be loaded twice!");
                        return false;
                }
                if(InstInfo == null)
                        return false;

                mLoadTime = Time.realtimeSinceStartup;

                if(Platform.ShowLoadDebugLog)
                {
                        UELogMan.LogMsg("begin LoadWorld: " + InstInfo.Path + " time: " + Time.realtimeSinceStartup);
                }

                // From here the world holds the root scene, so ground, ray, path and debug queries
                // start delegating to it.
                mScene = BelraVexRoot.Scene;

                //加载地图让之后的协议数据接收先不处理
                if (UEGlobal.GetGame() != null)
                {
                    // Ping calculation is switched off while loading and AfterLoad switches it
                    // back on.
                    UEGlobal.GetGame().LocalInfo.SetCalocPingState(false);
                }

                // load the scene
                // 请求加载
                ScnLoadParam param = new ScnLoadParam(InstInfo.Path);
                
                param.DataSet = InstInfo.DataSet;

                // GC is skipped only when the game's loading type is FIRST_LOGIN.
                param.SkipGC = UEGlobal.GetGame().LoadType == UEGame.LOADING_TYPE.FIRST_LOGIN;

                // resetdata picks LoadScnDataAndCache over LoadScene; Release takes the same flag
                // and chooses the matching unload call, so a caller should pass the same value to
                // both.
                if(resetdata)
                {
                        mScene.LoadScnDataAndCache(param);
                }
                else
                {
                        mScene.LoadScene(param);
                }

                return true;
        }

        /// <summary>
        /// Teardown order: shadows and line render, home shader properties, once-event records,
        /// then managers are released before the leave handling of the current regions runs, and
        /// finally the load hook is removed and the scene unloaded.
        /// </summary>
        public void Release(bool resetdata)
        {
                //关闭阴影
                UEShadowManager.GetInstance().OnLeaveScene();
                UEChaorsWarMan.DestorylineRender();

                ShaderDef.ResetHomeShaderProperties();

                // Resets the world's once-event records through UEWorldEvent.EventRecord.
                RegionEventOnLeave();
                // 释放managers
                ReleaseManagers();
                // Runs leave events, task removals and league hooks for every region still
                // recorded as current, so leaving the world acts like walking out of them; this
                // happens after the managers are released.
                LeaveRegions(curInRegions);
                BelraVexRoot.Scene.OnEnterScene = null;

                // skipDestroy starts true only for the START_GAME loading type; in the resetdata
                // path it is also forced true at the RESOURCES loading level. Example: FIRST_LOGIN
                // with resetdata gives true at RESOURCES and false at any other level.
                bool skipDestroy = UEGlobal.GetGame().LoadType == UEGame.LOADING_TYPE.START_GAME;
                if(resetdata)
                {
                        RESOURCE_LOADING_LEVEL loadLevel = UEMainFrame.GetResourceLoadLevel();
                        if (loadLevel == RESOURCE_LOADING_LEVEL.RESOURCES)
                        {
                            skipDestroy = true;
                        }
                        BelraVexRoot.Scene.UnLoadSceneSimple(skipDestroy);
                }
                else
                {
                        BelraVexRoot.Scene.UnLoadScene(skipDestroy);
                }

                // Counterpart of the SetHomeActionAnimation(true) call in AfterLoad.
                if (null != UEGlobal.GetHomelandMan())
                {
                        UEGlobal.GetHomelandMan().SetHomeActionAnimation(false);
                }
        }

        /// <summary> 地表碰撞信息 </summary>
        /// <param name="size"></param>
        public void DebugTerrainColliderLine(float size)
        {
                // Nothing happens without a scene. Otherwise each call toggles the HEIGHT_MAP bit
                // in _IsDebug: a set bit is cleared and drawing turns off, a clear bit is set and
                // drawing turns on. The bit flips even when the scene has no terrain, and while it
                // is set Tick redraws the collider lines around the host player every frame.
                if(mScene == null)
                        return ;

                // 是否是可显示状态
                bool isdebug = false;
                if (UEDebugRender.IsDebug(_IsDebug, DEBUG_FLAG.HEIGHT_MAP))
                {
                        _IsDebug &= ~((int)DEBUG_FLAG.HEIGHT_MAP);
                        isdebug = false;
                }
                else
                {
                        _IsDebug |= (int)DEBUG_FLAG.HEIGHT_MAP;
                        isdebug = true;
                }

                if(mScene.Terrain != null)
                {
                        UEScene.IsDebug = isdebug;
                        // The size is applied only when a terrain exists, and this first draw is
                        // centred on Vector3.zero.
                        mScene.Terrain.DebugParam.Size = size;

                        mScene.Terrain.DebugColliderLine(isdebug, Vector3.zero);
                }
        }

        /// <summary> 凸包碰撞信息 </summary>
        public void DebugConvexCollision()
        {
                // Toggles the CONVEX_DATA bit the same way as the height-map toggle and pushes the
                // resulting state to static and dynamic convex data, the collision manager and the
                // furniture manager. Entries whose value is not of the expected class are skipped
                // by the as cast.
                if(mScene == null)
                        return ;

                // 是否是可显示状态
                bool isdebug = false;
                if (UEDebugRender.IsDebug(_IsDebug, DEBUG_FLAG.CONVEX_DATA))
                {
                        _IsDebug &= ~((int)DEBUG_FLAG.CONVEX_DATA);
                        isdebug = false;
                }
                else
                {
                        _IsDebug |= (int)DEBUG_FLAG.CONVEX_DATA;
                        isdebug = true;
                }

                if(mScene.Terrain != null)
                {
                        // 场景中的凸包碰撞
                        Dictionary<uint, UETerrData> dict = mScene.GetTerrDataDict(TERRAINDATA_TYPE.CONVEX_HULL);
                        if (dict != null)
                        {
                                foreach (KeyValuePair<uint, UETerrData> pair in dict)
                                {
                                        UECollide collid = pair.Value as UECollide;
                                        if(collid != null)
                                        {
                                                collid.DebugRender(isdebug);
                                        }
                                }
                        }

                        // 动态凸包
                        dict = mScene.GetTerrDataDict(TERRAINDATA_TYPE.DYN_CONVEX_DATA);
                        if (dict != null)
                        {
                                foreach (KeyValuePair<uint, UETerrData> pair in dict)
                                {
                                        UEDynCollideData collid = pair.Value as UEDynCollideData;
                                        if(collid != null)
                                        {
                                                collid.DebugRender(isdebug);
                                        }
                                }
                        }

                        mScene.CollisioinMan.DebugRender = isdebug;

                        // 家园家具
                        UEHomeFurnitureMan man = GetManager(UEManager.MAN_TYPE.FURNITURE_MAN) as UEHomeFurnitureMan;
                        if(man != null)
                        {
                                man.DebugRender(isdebug);
                        }
                }
        }

        // 场景全部加载以后回调
    public void AfterLoad()
    {
        // Reached through the OnEnterScene hook set in Init. It marks the world loaded before
        // telling the game that loading finished, so later Tick calls run the managers. It then
        // starts background music, applies the instance's shadow rotation and enable flag,
        // refreshes the main task dialog, and re-enables the ping calculation and home action
        // animation that LoadWorld and Release switch off.
        if(Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("after LoadWorld: " + InstInfo.Path + " cost time: " + (Time.realtimeSinceStartup - mLoadTime));
        }

        //to clear no full screen effect
        UEImageEffect effect = UEGlobal.GetCurImageEffect();
        if (effect != null)
        {
            effect.ResetAllEffect();
        }

        WorldLoaded = true;

        UEGlobal.GetGame().OnLoadingFinished();

        // global config
        InitEnvironment();
        //开启阴影
        UEShadowManager.GetInstance().OnEnterScene(InstInfo.shadowRotationX, InstInfo.shadowRotationY,
            InstInfo.shadowEnable);

        DlgMainTask dlgTask = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
        if (dlgTask != null)
        {
            dlgTask.OnWorldChanged();
        }


        if (UEGlobal.GetGame() != null)
        {
            UEGlobal.GetGame().LocalInfo.SetCalocPingState(true);
        }

        if (null != UEGlobal.GetHomelandMan())
        {
            UEGlobal.GetHomelandMan().SetHomeActionAnimation(true);
        }
    }

        /// <summary> 用来重置区域中的一些检查计数器 </summary>
        public void ResetRegionCheckCnt()
        {
                // Resets both region counters with true, whereas the constructor and
                // TickRegionInfo reset them with false.
                if(mCntRegionQuickCheck != null)
                        mCntRegionQuickCheck.Reset(true);

                ResetRegionSlowCheck(true);
        }

        /// <summary>
        /// Lets callers reset only the slow task re-check counter and choose the reset mode.
        /// </summary>
        public void ResetRegionSlowCheck(bool isFull)
        {
            if (mCntRegionSlowCheck != null)
                mCntRegionSlowCheck.Reset(isFull);

        }

        private void InitEnvironment()
        {
                if( InstInfo != null)
                {
                        // Background music is the only environment setting applied, and nothing
                        // plays when InstInfo is null.
                        BelraVexRoot.SoundMan.PlayBackGroundSound(InstInfo.BackMusic);
                }
        }

        private void CreateManagers()
        {
                // the index must match the man of UEManager.MAN_TYPE
                UEPlayerMan player = new UEPlayerMan(this);
                // Each manager receives this world. The slot index must equal its MAN_TYPE value,
                // because GetManager, the typed getters and the ray mask loop all index by that
                // value; any MAN_TYPE slot not assigned here stays null and is skipped by Tick and
                // the release loops.
                mLstManagers[UEManager.MAN_TYPE.PLAYER_MAN] = player;
                UENPCMan npc = new UENPCMan(this);
                mLstManagers[UEManager.MAN_TYPE.NPC_MAN] = npc;
                UESubObjMan objMan = new UESubObjMan(this);
                mLstManagers[UEManager.MAN_TYPE.SUBOBJ_MAN] = objMan;
                UEMatterMan matterMan = new UEMatterMan(this);
                mLstManagers[UEManager.MAN_TYPE.MATTER_MAN] = matterMan;
                UEWeddingCarMan carMan = new UEWeddingCarMan(this);
                mLstManagers[UEManager.MAN_TYPE.WEDDING_CAR_MAN] = carMan;
                UEHomeLandObjMan homeLandMan = new UEHomeLandObjMan(this);
                mLstManagers[UEManager.MAN_TYPE.HOMELANDOBJ_MAN] = homeLandMan;
                UEHomeFurnitureMan homeFurnitureMan = new UEHomeFurnitureMan(this);
                mLstManagers[UEManager.MAN_TYPE.FURNITURE_MAN] = homeFurnitureMan;
                // 招财猫物体管理器
                UEMaidObjMan maidMan = new UEMaidObjMan(this);
                mLstManagers[UEManager.MAN_TYPE.MAID_MAN] = maidMan;

        }

        private void ReleaseManagers()
        {
                // Each created manager gets OnLeaveWorld and its slot is cleared, so afterwards
                // GetManager and the typed getters return null and Tick skips them.
                for (int i = 0; i < UEManager.MAN_TYPE.COUNT; i++)
                {
                        if (mLstManagers[i] != null)
                        {
                                mLstManagers[i].OnLeaveWorld();
                                mLstManagers[i] = null;
                        }
                }
        }

        /// <summary> 重新刷新所有管理器(GC会清除view，导致需要刷新) </summary>
        public void ResetManagers()
        {
            // Every manager leaves before any re-enters, because the first loop finishes all
            // OnLeaveWorld calls before the second loop calls OnEnterWorld; unlike
            // ReleaseManagers, the slots are kept.
            for (int i = 0; i < UEManager.MAN_TYPE.COUNT; i++)
            {
                if (mLstManagers[i] != null)
                {
                    mLstManagers[i].OnLeaveWorld();
                }
            }

            for (int i = 0; i < UEManager.MAN_TYPE.COUNT; i++)
            {
                if (mLstManagers[i] != null)
                {
                    mLstManagers[i].OnEnterWorld(this);
                }
            }

        }

        /// <summary> 获得一个manager </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public UEManager GetManager(int n)
        {
                // Out-of-range indices return null instead of throwing; a valid index can still
                // return null before Init or after Release.
                if (n < 0 || n >= UEManager.MAN_TYPE.COUNT)
                        return null;
                return mLstManagers[n];
        }

        public void ResetDynRegionInfo()
        {
                // Both dynamic-region methods do nothing until LoadWorld has assigned the scene.
                if(mScene != null)
                {
                        mScene.ResetValidDynRegion();
                }
        }

        public void SetDynRegionValid(uint region, bool valid)
        {
                if (mScene != null)
                {
                        mScene.SetDynRegionValid(region, valid);
                }
        }

        /// <summary>
        /// Compares the regions containing the current position with curInRegions by region ID and
        /// fills enter and leave. Example: current {1,2} and new {2,3} give leave {1} and enter
        /// {3}, return true and make current {2,3}. Equal sets return false and leave curInRegions
        /// untouched.
        /// </summary>
        private bool CalcCurRegionDiff(List<UEScnDataRegion> enter, List<UEScnDataRegion> leave)
        {
                // 记录
                enter.Clear();
                leave.Clear();

                // 判断是否有差异，首先判断数目，然后遍历
                bool bChanged = false;

                // The host player's position is preferred; without a host player the main camera
                // position is sampled instead.
                Vector3 pos = UEGlobal.INVALID_POS;
                
                // 内部调用的时候需要容错处理，目前策划要求“玩家进度条结束后才会传送”，所以主角的下一个位置就认为当前位置。
                if (null != UEGlobal.GetHostPlayer())
                {
                    pos = UEGlobal.GetHostPlayer().GetPos();
                }
                else
                {
                    pos = UEGlobal.GetCamera().MainPosition;
                }

                // An invalid position drops the current set without reporting any leave, so the
                // next valid sample reports every region it finds as entered.
                if (pos == UEGlobal.INVALID_POS)
                {
                    this.curInRegions.Clear();
                    return false;
                }

                // The scene fills newInRegions, filtering with the handler's CheckRegionEventReq;
                // when the scene or handler is missing the list is not refilled here.
                if (mScene != null && mWorldEventHandler != null) //只有当管理器有效时才做检查.
                    mScene.BuildPosInRegions(pos, newInRegions, new UEScnDataRegion.RegionEventReqCheck(mWorldEventHandler.CheckRegionEventReq));

                // Nothing found: every current region is reported as left, and the result only
                // counts as changed if there were any.
                if (newInRegions == null || newInRegions.Count == 0)
                {
                        if (curInRegions.Count > 0)
                        {
                                foreach (UEScnDataRegion reg in curInRegions)
                                        leave.Add(reg);
                                bChanged = true;
                        }
                }
                else
                {
                        // No current regions: every found region is reported as entered.
                        if (curInRegions.Count == 0)
                        {
                                foreach (UEScnDataRegion reg in newInRegions)
                                        enter.Add(reg);
                                bChanged = true;
                        }
                        else
                        {
                                // Both directions are matched by ID with List.Find, so the cost
                                // grows with the product of the two list sizes; a region present
                                // in both lists is reported in neither.
                                for (int i = 0; i < curInRegions.Count; i++)
                                {
                                        if (newInRegions.Find(rg => rg.ID == curInRegions[i].ID) == null)
                                        {
                                                leave.Add(curInRegions[i]);
                                                bChanged = true;
                                        }
                                }

                                for (int i = 0; i < newInRegions.Count; i++)
                                {
                                        if (curInRegions.Find(rg => rg.ID == newInRegions[i].ID) == null)
                                        {
                                                enter.Add(newInRegions[i]);
                                                bChanged = true;
                                        }
                                }
                        }
                }

                // 保存当前所在区域
                if ( bChanged )
                {
                        // The new set is copied instead of aliased, because newInRegions is
                        // refilled on the next check.
                        curInRegions.Clear();

                        if (newInRegions != null)
                                curInRegions.AddRange(newInRegions);
                }

                return bChanged;
        }

        /// <summary>
        /// For each non-null region in order, this runs the region's leave events and removes its
        /// region tasks from the new-task dialog, but only if that dialog is already open. League
        /// regions also notify the league activity manager. It is called from TickRegionInfo with
        /// the diff output and from Release with the current set.
        /// </summary>
        private void LeaveRegions(List<UEScnDataRegion> LeaveRegions)
        {
                // 用于触发仅仅在规划中的离开区域事件（如开mission的停止主角位置刷数据），而不需要触发区域离开时的static事件（如天气变换）

                UETaskMan taskman = UEGlobal.GetTaskMan();
                UEHostTask hosttask = UEGlobal.GetHostTaskMan();

                for (int i = 0; i < LeaveRegions.Count; i++)
                {
                        if (LeaveRegions[i] == null)
                        {
                                continue;
                        }

                        // 区域事件
                        List<UEScnRegionEvent> evts = LeaveRegions[i].LstLeaveRegionEvent;
                        uint regionID = LeaveRegions[i].ID;

                        if (evts != null)
                        {
                                for (int j = 0; j < evts.Count; j++)
                                {
                                        mWorldEventHandler.ExcuteRegionEvent(evts[j], regionID);
                                }
                        }

                        // 区域任务
                        if (taskman != null && hosttask != null)
                        {
                                // 从区域列表中移除，不用检测是否真的在区域列表里
                                List<uint> taskInRegion = taskman.GetRegionRequestTask(((UEScnDataRegion)LeaveRegions[i]).ID);
                                if (taskInRegion != null)
                                {
                                        for (int tCount = 0; tCount < taskInRegion.Count; ++tCount)
                                        {
                                            DlgNewTaskNotify dlgTaskNew = UEGlobal.GetUIMan().GetDialog<DlgNewTaskNotify>();
                                            if (null != dlgTaskNew)
                                            {
                                                dlgTaskNew.RemoveNewTask(taskInRegion[tCount]);
                                            }
                                        }

                                }
                        }

                        // 战盟活动
                        if (LeaveRegions[i].RegionPKType == BelraVex.REGION_PKTYPE.TRADE_UNIONS)
                        {//战盟战
                            // A league war region also removes the freewar buff task named in the
                            // league activity config; this branch uses OpenDialog instead of
                            // GetDialog.
                            LEAGUE_ACTIVITY_CONFIG leagueConf = UEDataUtil.GetLeagueActivityConfig();
                            if (leagueConf != null)
                            {
                                DlgNewTaskNotify dlgTaskNew = UEGlobal.GetUIMan().OpenDialog<DlgNewTaskNotify>(false);
                                if (dlgTaskNew != null)
                                {
                                    dlgTaskNew.RemoveNewTask((uint)leagueConf.freewar_buff_task_id);
                                }
                            }

                            if (UEGlobal.GetLeagueActivityMan() != null)
                            {
                                UEGlobal.GetLeagueActivityMan().OnLeaveLeagueRegion(UELeagueActivityMan.LeagueActivityType.War);
                            }             
                        }
                        else if (LeaveRegions[i].RegionPKType == BelraVex.REGION_PKTYPE.TRADE_DINNER)
                        {//战盟宴会
                            if (UEGlobal.GetLeagueActivityMan() != null)
                            {
                                UEGlobal.GetLeagueActivityMan().OnLeaveLeagueRegion(UELeagueActivityMan.LeagueActivityType.Dinner);
                            }
                        }
                }
        }

        /// <summary>
        /// Repeats only the task part of LeaveRegions: for each non-null region, its region-request
        /// tasks are removed from the new-task dialog when that dialog is open, and no events or
        /// league hooks run.
        /// </summary>
        private void LeaveRegionsTaskCheck(List<UEScnDataRegion> LeaveRegions)
        {
                UETaskMan taskman = UEGlobal.GetTaskMan();
                UEHostTask hosttask = UEGlobal.GetHostTaskMan();

                for (int i = 0; i < LeaveRegions.Count; i++)
                {
                        if (LeaveRegions[i] == null)
                        {
                                continue;
                        }

                        // 区域任务
                        if (taskman != null && hosttask != null)
                        {
                                // 从区域列表中移除，不用检测是否真的在区域列表里
                                List<uint> taskInRegion = taskman.GetRegionRequestTask(((UEScnDataRegion)LeaveRegions[i]).ID);
                                if (taskInRegion != null)
                                {
                                        for (int tCount = 0; tCount < taskInRegion.Count; ++tCount)
                                        {
                                                DlgNewTaskNotify dlgTaskNew = UEGlobal.GetUIMan().GetDialog<DlgNewTaskNotify>();
                                                if (null != dlgTaskNew)
                                                {
                                                        dlgTaskNew.RemoveNewTask(taskInRegion[tCount]);
                                                }
                                        }

                                }
                        }
                }
        }

        /// <summary> 仅仅针对 规划工具 提供的 进入区域事件 </summary>
        /// <param name="EnterRegions"></param>
        private void EnterRegions(List<UEScnDataRegion> EnterRegions)
        {
                // Region events run in list order for each non-null region. League war regions
                // first run the war-task check and then tell the league manager about the entry,
                // while dinner regions only notify the manager.
                for (int i = 0; i < EnterRegions.Count; i++)
                {
                        if (EnterRegions[i] == null)
                        {
                                continue;
                        }

                        // 区域事件
                        List<UEScnRegionEvent> evts = EnterRegions[i].LstEnterRegionEvent;
                        uint regionID = EnterRegions[i].ID;

                        if (evts != null)
                        {
                                for (int j = 0; j < evts.Count; j++)
                                {
                                        mWorldEventHandler.ExcuteRegionEvent(evts[j], regionID);
                                }
                        }

                        // 战盟活动
                        if (EnterRegions[i].RegionPKType == BelraVex.REGION_PKTYPE.TRADE_UNIONS)
                        {//战盟战
                            UEPlayerUtil.CheckCanReceiveLeagueWarTask(); //进入检响任务屏蔽

                            if (UEGlobal.GetLeagueActivityMan() != null)
                            {
                                UEGlobal.GetLeagueActivityMan().OnEnterLeagueRegion(UELeagueActivityMan.LeagueActivityType.War);
                            } 
                        }
                        else if (EnterRegions[i].RegionPKType == BelraVex.REGION_PKTYPE.TRADE_DINNER)
                        {//战盟宴会
                            if (UEGlobal.GetLeagueActivityMan() != null)
                            {
                                UEGlobal.GetLeagueActivityMan().OnEnterLeagueRegion(UELeagueActivityMan.LeagueActivityType.Dinner);
                            }
                        }
                }
        }

        /// <summary>
        /// Unlike the leave side, a task is added only when the host task manager reports it
        /// receivable, and the dialog is opened on demand; everything is skipped when either task
        /// manager is missing. It runs with freshly entered regions on each change and with all
        /// current regions every slow period, so a task that becomes receivable while the player
        /// stays put still appears.
        /// </summary>
        private void EnterRegionTaskCheck(List<UEScnDataRegion> EnterRegions)
        {
            UETaskMan taskman = UEGlobal.GetTaskMan();
            UEHostTask hosttask = UEGlobal.GetHostTaskMan();

            for (int i = 0; i < EnterRegions.Count; i++)
            {
                if (EnterRegions[i] == null)
                {
                    continue;
                }

                // 区域任务
                if (taskman != null && hosttask != null)
                {
                    // 新进入区域的任务可以被接
                    List<uint> newTask = taskman.GetRegionRequestTask(((UEScnDataRegion)EnterRegions[i]).ID);
                    if (newTask != null)
                    {
                        for (int tCount = 0; tCount < newTask.Count; ++tCount)
                        {
                            if (hosttask.CheckCanReceiveTaskMannually(newTask[tCount]))
                            {
                                // 显示新任务提示框

                                DlgNewTaskNotify dlgTaskNew = UEGlobal.GetUIMan().OpenDialog<DlgNewTaskNotify>(false);
                                if (null != dlgTaskNew)
                                {
                                    dlgTaskNew.AddNewTask(newTask[tCount]);
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 更新 当前所在区域的信息(需放到慢速检查里)
        /// </summary>
        /// <param name="deltime">距上一帧经过时间, 单位：毫秒(ms)</param>
        public void TickRegionInfo(uint deltime)
        {
            // Nothing happens, and neither counter advances, until the world event records report
            // they are ready.
            if (!UEWorldEvent.EventRecord.DataReady)
                return;

            // When IncCounter reports the slow period, the counter is reset and the tasks of every
            // current region are re-checked.
            if (mCntRegionSlowCheck.IncCounter(deltime))
            {
                mCntRegionSlowCheck.Reset(false);

                //检查每周固定时间任务的进入区域
                EnterRegionTaskCheck(curInRegions);
            }

            // On each quick period the region diff runs and the timed zone tasks are refreshed,
            // whether or not the regions changed.
            if (mCntRegionQuickCheck.IncCounter(deltime))
            {
                mCntRegionQuickCheck.Reset(false);

                UETaskMan taskman = UEGlobal.GetTaskMan();
                UEHostTask hosttask = UEGlobal.GetHostTaskMan();

                // 区域变动, 事件报告
                if (CalcCurRegionDiff(mTmpEnterRegions, mTmpLeaveRegions))
                {
                    // 知会区域事件
                    LeaveRegions(mTmpLeaveRegions);
                    //离开区域任务检查
                    LeaveRegionsTaskCheck(mTmpLeaveRegions);
                    // Leave handling runs before enter handling, so a task listed in both a left
                    // and an entered region is removed first and then added back, and stays
                    // visible if it is receivable.
                    EnterRegions(mTmpEnterRegions);
                    
                    //每次进入允许领取的任务
                    EnterRegionTaskCheck(mTmpEnterRegions);

                }

                // 检查当前地图状态的天降任务是否到时间了
                if (taskman != null)
                {
                    // The dialog is looked up once and reused for all zones; when an add needs it
                    // and it is closed, it is opened and the new reference serves the remaining
                    // zones too.
                    UEHostPlayer mainPlayer = UEGlobal.GetHostPlayer();
                    DlgNewTaskNotify dlgTaskNew = UEGlobal.GetUIMan().GetDialog<DlgNewTaskNotify>();

                    if (mainPlayer != null)
                    {

                        // Each entry pairs a zone as key with a task id as value; only zones with
                        // isValidMap are handled.
                        var it = taskman._zoneRequestTaskData.GetEnumerator();

                        while (it.MoveNext())
                        {
                            UETaskDef.UETask.MapZone tmpzone = it.Current.Key;
                            //如果是天降任务
                            if (tmpzone.isValidMap)
                            {
                                // Same map: outside the zone radius the task is removed, inside it
                                // the task is added if receivable. Example: radius 10 gives a
                                // threshold of 100, so a SqrMagnitudeH result of 117 is outside
                                // and removes the task. Any other map removes the task.
                                if (InstanceID == tmpzone.mapID)
                                {
                                    //先弹出框
                                    if (UEMathUtil.SqrMagnitudeH(mainPlayer.GetPos() - tmpzone.pos.pos) > tmpzone.radius * tmpzone.radius)
                                    {
                                        if (dlgTaskNew != null)
                                        {
                                            dlgTaskNew.RemoveNewTask(it.Current.Value);
                                        }
                                    }
                                    else if (hosttask.CheckCanReceiveTaskMannually(it.Current.Value))
                                    {
                                        //刷新计时时间
                                        if (dlgTaskNew == null)
                                        {
                                            dlgTaskNew = UEGlobal.GetUIMan().OpenDialog<DlgNewTaskNotify>(false);
                                        }

                                        if (dlgTaskNew != null)
                                        {
                                            dlgTaskNew.AddNewTask(it.Current.Value);
                                        }

                                    }
                                }
                                else
                                {//地图不对就移除
                                    if (dlgTaskNew != null)
                                    {
                                        dlgTaskNew.RemoveNewTask(it.Current.Value);
                                    }
                                }
                            }
                        }



                    }
                }
            }
        }

        /// <summary>
        /// 会场景Event的对象从场景中去掉
        /// 1、战盟芷菲福利地图玩家拾取
        /// 2、允许拾取的地图区域事件对象
        /// </summary>
        private void RegionEventOnLeave()
        {
                // 记录
            UEWorldEvent.EventRecord.ResetWorldOnceEventRecords();
        }

        /// <summary>
        /// 每帧调用
        /// </summary>
        /// <param name="deltime">距上一帧经过时间, 单位：毫秒(ms)</param>
        public void Tick(uint deltime)
        {
                // Idle until AfterLoad. After that, each frame runs region tracking, then each
                // non-null manager's Tick, then the shadow manager with the host position (or
                // INVALID_POS without a host) and the configured shadow level, then the optional
                // debug drawing.
                if (WorldLoaded == false)
                        return;

                // update the current vicinity info
                TickRegionInfo(deltime);

                // tick the managers
                for (int i = 0; i < mLstManagers.Length; i++)
                {
                        if (mLstManagers[i] != null)
                                mLstManagers[i].Tick(deltime);
                }

                UEShadowManager.GetInstance().Tick(UEGlobal.GetHostPlayer() == null ? UEGlobal.INVALID_POS : UEGlobal.GetHostPlayer().GetPos(), UEGlobal.GetConfig().SysSet.ShadowLevel);

                // draw some debug info
                if (UEDebugRender.IsDebug(_IsDebug, DEBUG_FLAG.HEIGHT_MAP))
                {
                        // While the height-map bit is on, the collider lines are redrawn around
                        // the host player each frame.
                        if (mScene != null && mScene.Terrain != null && UEGlobal.GetHostPlayer() != null)
                        {
                                mScene.Terrain.DebugColliderLine(true, UEGlobal.GetHostPlayer().GetPos());
                        }
                }

                //地图天空盒调试框
                if ( DebugRect != null)
                {
                        DebugRect.Update();
                }
        }

        /// <summary>
        /// Without a scene the input y comes back unchanged, so callers get their own height back.
        /// </summary>
        public float GetGroundHeight(Vector3 pos)
        {
                // 在可行走的障碍物上
                if (mScene != null)
                {
                        float height = mScene.GetGroundHeight(pos);
                        return height;
                }

                return pos.y;
        }

        /// <summary>
        /// The fallback matches the overload above and adds Vector3.up as the normal.
        /// </summary>
        public float GetGroundHeight(Vector3 pos, out Vector3 normal)
        {
                // 在可行走的障碍物上
                if (mScene != null)
                {
                        float height = mScene.GetGroundHeight(pos, out normal);
                        return height;
                }

                normal = Vector3.up;
                return pos.y;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="height"></param>
        public void GetWaterHeight(Vector3 pos, out float height)
        {
                // height is 0 for every input, so IsUnderWater is true exactly when pos.y is at or
                // below 0. Example: y = -0.5 gives true, y = 0.1 gives false.
                height = 0;
        }

        public bool IsUnderWater(Vector3 pos)
        {
                float height = 0;
                GetWaterHeight(pos, out height);

                return height >= pos.y;
        }

        /// <summary>
        /// 获取一个对象
        /// </summary>
        /// <param name="idObj"></param>
        /// <returns></returns>
        public UEObject GetObject(Int64 idObj, uint bornStamp=0, bool onlyAlive=false)
        {
                // Ids at or below 0 return null. The id family is tested in the order NPC, player,
                // matter, sub-object, and an id of none of these returns null. onlyAlive is
                // forwarded only for NPCs and players, while bornStamp goes to all four lookups.
                if (idObj <= 0)
                        return null;

                UEObject obj = null;
                if (UENetDef.IsNPCID(idObj))
                    obj = UEGlobal.GetNPC(idObj, bornStamp, onlyAlive);
                else if (UENetDef.IsPlayerID(idObj))
                    obj = UEGlobal.GetPlayer(idObj, bornStamp, onlyAlive);
                else if (UENetDef.IsMatterID(idObj))
                    obj = UEGlobal.GetMatter(idObj, bornStamp);
                else if (UENetDef.IsSubObjID(idObj))
                    obj = UEGlobal.GetSubObj(idObj, bornStamp);

                return obj;
        }

        /// <summary>
        /// 射线判断
        /// </summary>
        /// <returns></returns>
        public bool RayTrace(UERayTrace trace, uint purpose)
        {
                // purpose selects terrain-data bits and a manager mask, and an unlisted purpose
                // leaves both at 0, so no test runs and false is returned. THRUST_COLLID traces
                // terrain, CONVEX_HULL traces scene objects, and DATA traces the masked managers.
                // Example: PICK_OBJECT traces terrain and then the player, NPC and matter
                // managers.
                uint testType = 0;  // TERRAINDATA_TYPE
                uint manType = 0;    //  MAN_TYPE
                bool bhit = false;

                if (mScene == null)
                        return bhit;

                switch (purpose)
                {
                case RAYTRACE_PURPOSE.PICK_OBJECT:
                        {
                                testType= (uint)(TERRAINDATA_TYPE.THRUST_COLLID |
                                                  TERRAINDATA_TYPE.DATA);

                                manType = UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.PLAYER_MAN)|
                                                UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.NPC_MAN)|
                                                UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.MATTER_MAN);
                        }
                        break;

                case RAYTRACE_PURPOSE.TRACE_HEIGHT:
                        {
                                testType= (uint)(TERRAINDATA_TYPE.THRUST_COLLID |
                                                TERRAINDATA_TYPE.CONVEX_HULL);
                                manType = UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.MATTER_MAN);
                        }
                        break;

                case RAYTRACE_PURPOSE.TRACE_SCENE:
                        {
                                testType= (uint)TERRAINDATA_TYPE.THRUST_COLLID;

                                manType = UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.PLAYER_MAN)|
                                                UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.NPC_MAN)|
                                                UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.MATTER_MAN);
                        }
                        break;

                case RAYTRACE_PURPOSE.TRACE_HOMELAND_BUILD:
                        {
                                testType = (uint)TERRAINDATA_TYPE.DATA;

                                manType = UEManager.MAN_TYPE.GetTypeMask(UEManager.MAN_TYPE.FURNITURE_MAN);
                        }
                        break;
                }

                // test for terrain
                if ((testType & (uint)TERRAINDATA_TYPE.THRUST_COLLID) != 0)
                {
                        // Because |= always evaluates its right side, each selected test runs
                        // against the same trace object even after an earlier hit.
                        bhit |= mScene.RayTraceTerrain(trace);
                }

                if ((testType & (uint)TERRAINDATA_TYPE.CONVEX_HULL) != 0)
                {
                        bhit |= mScene.RayTraceSceneObj(trace);
                }

                // test for managers
                if ((testType & (uint)TERRAINDATA_TYPE.DATA) != 0)
                {
                        bhit |= RayTraceInManagers(trace, manType);
                }

                return bhit;
        }

        /// <summary>
        /// Tests each manager index whose GetTypeMask bit is set in manMask and whose slot holds a
        /// manager; it keeps going after a hit and returns true if any manager reported one.
        /// </summary>
        protected bool RayTraceInManagers(UERayTrace traceInfo, uint manMask)
        {
                bool bHit = false;
                for (int i = 0; i < UEManager.MAN_TYPE.COUNT; i++)
                {
                        if ((UEManager.MAN_TYPE.GetTypeMask(i) & manMask) > 0)
                        {
                                UEManager man = GetManager(i);
                                if (man != null)
                                {
                                        if (man.RayTrace(traceInfo))
                                                bHit = true;
                                }
                        }
                }
                return bHit;
        }

        /// <summary>
        /// 射线判断
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool BrushTrace(BrushTraceInfo info)
        {
                // Only the furniture manager takes part; the result is false when it does not
                // exist or reports no hit.
                bool bHit = false;

                if (GetManager(UEManager.MAN_TYPE.FURNITURE_MAN) != null && GetManager(UEManager.MAN_TYPE.FURNITURE_MAN).BrushTrace(info))
                        bHit = true;

                return bHit;
        }

        /// <summary> 根据tid获得对象 </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        public UEObject GetUEObjByTid(uint tid)
        {
                // Searches only the NPC manager, so it needs the managers that Init creates and
                // that Release clears.
                UENPCMan npcman = GetNPCMan();

                return npcman.GetNPCByTid(tid);
        }

        /// <summary>
        /// Each typed getter casts its slot with as, so it returns null when the slot is empty, for
        /// example before Init or after Release.
        /// </summary>
        public UEPlayerMan GetPlayerMan()
        { return mLstManagers[UEManager.MAN_TYPE.PLAYER_MAN] as UEPlayerMan; }
        public UENPCMan GetNPCMan()
        { return mLstManagers[UEManager.MAN_TYPE.NPC_MAN] as UENPCMan; }
        public UEMatterMan GetMatterMan()
        { return mLstManagers[UEManager.MAN_TYPE.MATTER_MAN] as UEMatterMan; }
        public UESubObjMan GetSubObjMan()
        { return mLstManagers[UEManager.MAN_TYPE.SUBOBJ_MAN] as UESubObjMan; }
        public UEWeddingCarMan GetWeddingCarMan()
        { return mLstManagers[UEManager.MAN_TYPE.WEDDING_CAR_MAN] as UEWeddingCarMan; }
        public UEHomeLandObjMan GetHomeLandObjMan()
        { return mLstManagers[UEManager.MAN_TYPE.HOMELANDOBJ_MAN] as UEHomeLandObjMan; }
        public UEHomeFurnitureMan GetHomeFurnitureMan()
        { return mLstManagers[UEManager.MAN_TYPE.FURNITURE_MAN] as UEHomeFurnitureMan; }
        public UEMaidObjMan GetMaidMan()
        { return mLstManagers[UEManager.MAN_TYPE.MAID_MAN] as UEMaidObjMan; }

        /// <summary>
        /// The target is truncated toward zero to two decimals: 12.349 becomes 1234.9, then 1234,
        /// then 12.34, and -1.239 becomes -1.23. Without a scene an empty list is returned;
        /// otherwise the list comes from FindStraightPath's out parameter, starting at the host
        /// player's position, so a host player must exist.
        /// </summary>
        public List<Vector3> GetPathListBetweenTwoPosForHost(Vector3 toPos)
        {
                toPos.x = (int)(toPos.x * 100) / 100.0f;
                toPos.y = (int)(toPos.y * 100) / 100.0f;
                toPos.z = (int)(toPos.z * 100) / 100.0f;

                List<Vector3> pathList = new List<Vector3>();

                if (mScene == null)
                        return pathList;

                Vector3 fromPos = UEGlobal.GetHostPlayer().GetPos();

                mScene.FindStraightPath(UEGlobal.GetHostPlayer().PlayerEntity, fromPos, toPos, out pathList);

                return pathList;
        }

        public void PlayBackMusic(string path, float transsec)
        {
                // transsec is passed as both transition times.
                BelraVexRoot.SoundMan.PlayBackGroundSound(path, transsec, transsec);
        }

        public bool CameraLookAt(uint tid, Vector3 pos, string buildname, float timesec = 1.0f)
        {
                // 参数错误
                if (timesec == 0)
                        timesec = 9e6f;

                // Targets are tried in priority order: a non-zero tid wins, then a valid position,
                // and only then the dynamic building name. A zero duration is replaced by a very
                // large one, and each helper turns seconds into milliseconds, for example 1.5 s
                // into 1500.
                if(tid != 0)
                {
                        // 根据TID在地图中找
                        return LookAtTIDObject(tid, timesec);
                }
                else if (pos != UEGlobal.INVALID_POS)
                {
                        // 直接就在这个地点
                        return LookAtPos(pos, timesec);
                }
                else
                {
                        // 动态建筑
                        return LookAtDynamicBuilding(buildname, timesec);
                }
        }

        /// <summary> 查找动态建筑 </summary>
        /// <param name="buildname">动态建筑名称</param>
        /// <param name="timesec">运行时间</param>
        /// <returns></returns>
        protected bool LookAtDynamicBuilding(string buildname, float timesec)
        {
                // Returns false only for a missing scene or an empty name; past that check it
                // returns true whether or not the building, its look-at transform or the camera
                // controller are found.
                if (mScene == null || string.IsNullOrEmpty(buildname))
                        return false;

                // 动态建筑
                UEScnDynBuilding building = mScene.GetDynamicBuildingByName(buildname);
                if (building != null)
                {
                    Transform lookTrans = building.GetLookAtTrans();
                    if (lookTrans != null)
                    {
                            UEGameCamCtrl camCtrl = UEGlobal.GetGameRun().CamCtrlMan.GetGameCamCtrl();
                            if (camCtrl != null)
                            {
                                    camCtrl.LockFaceToPos((uint)(timesec * 1000.0f), 
                                                                      lookTrans.position,
                                                                      null);
                            }
                    }
                }

                return true;
        }

        /// <summary> 查找TID在配置中的对象 </summary>
        /// <param name="tid">tid数据库ID</param>
        /// <param name="timesec">运行时间</param>
        /// <returns></returns>
        protected bool LookAtTIDObject(uint tid, float timesec)
        {
                // The tid's config type decides the search: NPC and monster configs look for the
                // nearest NPC with that tid, mine configs for the nearest mine, and any other type
                // leaves obj null. A found object without an active entity or model is treated as
                // not found and logged.
                DATA_TYPE dType;
                UEObject obj = null;

                // 配置文件
                DATA_BASE config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dType);

                // 怪物
                if (dType == DATA_TYPE.DT_NPC_CONFIG || dType == DATA_TYPE.DT_MONSTER_CONFIG)
                {
                        List<uint> dataList = new List<uint>();

                        dataList.Add(tid);

                        UENPC npc = GetNPCMan() == null ? null : GetNPCMan().FindNearestNPC(dataList, false, false, false, false);
                        if (npc != null)
                            obj = npc;
                }
                // 管矿石
                else if (dType == DATA_TYPE.DT_MINE_CONFIG)
                {
                        UEMatterMine mine = GetMatterMan() == null ? null : GetMatterMan().FindNearestMine(tid, false);
                        if (mine != null)
                            obj = mine;
                }

                if (obj == null || obj.GetActiveEntity() == null || obj.GetActiveEntity().Model == null)
                {
                        UELogMan.LogError("Cannot find the object to look at: TID" + tid);
                        return false;
                }

                // 开始移动
                UEGameCamCtrl camCtrl = UEGlobal.GetGameRun().CamCtrlMan.GetGameCamCtrl();
                if (camCtrl != null)
                {
                    // An object target is passed together with INVALID_POS as the position, while
                    // the other helpers pass a position and a null object.
                    camCtrl.LockFaceToPos((uint)(timesec*1000.0f), UEGlobal.INVALID_POS, obj);
                    return true;
                }
                else
                {
                    UELogMan.LogError("LookAtTIDObject error: get look point error no Look point!");                      
                }
                   

                return false;
        }

        /// <summary> 观察指定地点 </summary>
        /// <param name="pos">地点</param>
        /// <param name="timesec">运行时间</param>
        /// <returns></returns>
        protected bool LookAtPos(Vector3 pos, float timesec)
        {
                // 无效的POS
                if (pos == UEGlobal.INVALID_POS)
                        return false;

                // 开始移动
                UEGameCamCtrl camCtrl = UEGlobal.GetGameRun().CamCtrlMan.GetGameCamCtrl();
                // Returns true only when the camera controller exists; an invalid position was
                // already rejected above.
                if (camCtrl != null)
                {
                    camCtrl.LockFaceToPos((uint)(timesec * 1000.0f), pos, null);
                    return true;
                }
                return false;
        }

        /// <summary> 动态建筑消失效果 </summary>
        /// <param name="buildname"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool DissolveDynBuilding(string buildname, DissolveParam param)
        {
                // Dissolve also rejects a null param. The fade check covers only the scene, and
                // the animation check covers the scene and an empty animation name; the building
                // name goes to the scene as given.
                if (mScene == null || param == null)
                        return false;

                return mScene.DissolveDynBuilding(buildname, param);
        }

        public bool FadeDynBuilding(string buildname, FadeParam param)
        {
                if (mScene == null)
                        return false;

                return mScene.FadeDynBuilding(buildname, param);
        }

        /// <summary> 动态建筑动画 </summary>
        /// <param name="buildname"></param>
        /// <param name="animname"></param>
        /// <returns></returns>
        public bool PlayDynamicBuildAnim(string buildname, string animname)
        {
                if (mScene == null || string.IsNullOrEmpty(animname))
                        return false;

                return mScene.PlayDynamicBuildAnim(buildname, animname);
        }

    /// <summary>
    /// Null until a scene is held.
    /// </summary>
    public UEScnData GetScnData(ScnDataType type, uint id)
        {
                if (mScene == null)
                        return null;

                return mScene.GetScnData(type, id);
        }

        /// <summary> 取得在地表上面的矩形点列表 </summary>
        /// <param name="pos">世界坐标系统中的位置（在矩形内，会相应缩放到对应的真正大小）</param>
        /// <param name="xlen">左右两边的长度</param>
        /// <param name="zlen">前后两边的长度</param>
        /// <returns></returns>
        public List<Vector3> GetRectPointLstOnTerrain(Vector3 pos, float xlen, float zlen)
        {
                // The full side lengths are halved before the terrain call. Example: xlen 10 and
                // zlen 4 pass 5 and 2. Without a scene or terrain the result is null.
                if (mScene != null && mScene.Terrain != null)
                        return mScene.Terrain.GetRectPointLstOnTerrain(pos, xlen / 2.0f, zlen / 2.0f);

                return null;
        }

        /// <summary> 取得地表网格 </summary>
        /// <param name="pos">返回取得网格范围的坐标（地表坐标系统）</param>
        /// <param name="size">每个网格的大小</param>
        /// <param name="vlist"></param>
        /// <param name="trilist"></param>
        /// <param name="uvList"></param>
        /// <returns></returns>
        public bool GetTerrainMesh(Vector3 pos, float size, ref List<Vector3> vlist, ref List<int> trilist, ref List<Vector2> uvList)
        {
                // The lists are passed by ref for the terrain to fill, and the result is false
                // without a scene or terrain.
                if (mScene != null && mScene.Terrain != null)
                        return mScene.Terrain.GetTerrainMesh(pos, size, ref vlist, ref trilist, ref uvList);

                return false;
        }

        /// <summary>
        /// 判断是否在区域内
        /// （如果有多块区域重叠的情况，会返回任意一块区域id，只判断有效的区域高，因为我们忽略的是高度变化和时控是否有效）
        /// </summary>
        public bool IsInRegion(uint regionID)
        {
                // Answers from curInRegions, which changes only on a quick check, so the result
                // can trail the player's real position by up to one quick period; it is false
                // after an invalid position has cleared the set.
                if (curInRegions != null && curInRegions.Count > 0)
                {
                        for (int i = 0; i < curInRegions.Count; ++i)
                        {
                                if (curInRegions[i].ID == regionID)
                                {
                                        return true;
                                }
                        }
                }

                return false;
        }

        /// <summary>
        /// 判断是否在战盟战争区域内
        /// （如果有多块区域重叠的情况，会返回任意一块区域id，只判断有效的区域高，因为我们忽略的是高度变化和时控是否有效）
        /// </summary>
        public bool IsInLeagueWarRegion()
        {
            // True if any current region has the TRADE_UNIONS PK type, the same type that triggers
            // the league war hooks on enter and leave.
            if (curInRegions != null && curInRegions.Count > 0)
            {
                for (int i = 0; i < curInRegions.Count; ++i)
                {
                    if (curInRegions[i].RegionPKType == BelraVex.REGION_PKTYPE.TRADE_UNIONS)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void SetShadowLv(int lv)
        {
            // The int is cast straight to ShadowLv, so callers pass a value of that enum.
            UEShadowManager.GetInstance().SetShadowLv((UEShadowManager.ShadowLv)lv);
        }

        //检查是否在相应的regionId里
        public bool CheckInRegionById(uint regionId)
        {
            // Gives the same answer as IsInRegion, with the same lag from the quick check, and an
            // empty set gives false.
            bool isInRegion = false;

            if (curInRegions != null)
            {
                var count = curInRegions.Count;

                for (int i = 0; i < count; i++)
                {
                    if (curInRegions[i].ID == regionId)
                    {
                        isInRegion = true;
                        break;
                    }
                }
            }

            return isInRegion;
        }

        /// <summary>
        /// In bundle mode a debug hash holder is created on first use, and until it reports IsInit
        /// a fixed message is returned instead of a hash. Otherwise, and only with a scene, the
        /// .bytes files in the scene's Resources data folder are hashed one by one. Without a
        /// scene, either mode returns an empty string.
        /// </summary>
        internal string GetScnDataMd5()
        {
            var md5 = string.Empty;
            if (BelraVexRoot.LoadFromBundle)
            {
                if (mScene != null && mScene.ScnDataMd5 == null)
                    mScene.ScnDataMd5 = new BelraVex.DebugScnDataMd5();

                if (mScene != null && mScene.ScnDataMd5 != null)
                {
                    if (!mScene.ScnDataMd5.IsInit)
                    {
                        md5 = "从包中加载的资源需要跳一次图才能显示";
                    }
                    else {
                        md5 = mScene.ScnDataMd5.GetScnDataMd5();
                    }
                }
            }
            else {
                //如果不是AB模式，直接计算本地资源
                if (mScene == null) 
                    return md5;
                // The path is Application.dataPath, then /Resources/, then the folder
                // GetPathByName gives for the scene path, then data; a missing folder yields a
                // message naming that path.
                var dataPath = UnityEngine.Application.dataPath + @"/Resources/" + BelraVexFileUtil.GetPathByName(mScene.ScenePath, false) + @"data";
                var dir = new System.IO.DirectoryInfo(System.IO.Path.GetFullPath(dataPath));
                if (!dir.Exists)
                {
                    md5 = "not find data in " + dataPath;
                }
                else {
                    System.IO.FileInfo[] files = dir.GetFiles("*.bytes");
                    if (null != files)
                    {
                        for (int i = 0; i < files.Length; ++i)
                        {
                            // Attributes are reset to Normal before each file is opened. Each file
                            // adds its name, " md5: ", a newline, its hash and another newline,
                            // for example a.bytes md5: then a newline, the hash and a newline.
                            files[i].Attributes = System.IO.FileAttributes.Normal;
                            md5 += files[i].Name;
                            System.IO.FileStream fs = new System.IO.FileStream(files[i].FullName, System.IO.FileMode.Open);
                            if (null != fs)
                            {
                                string md5Str = UESysUtil.GetMD5Str(fs);
                                md5 += (" md5: \n" + md5Str);

                                fs.Close();
                                fs = null;
                            }
                            md5 += "\n";
                        }
                    }
                }
            }            

            return md5;
        }

        #endregion
}
