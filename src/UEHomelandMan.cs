/*
 * Keeps the client-side state of a player's home and applies the server's home messages to it.
 * Sync, buy, upgrade and put replies rebuild the `Furnitures` data list and drive furniture
 * entities through the furniture and cell managers. After each of these the suit manager
 * recomputes its in-use suits. Furniture interactions that arrive during loading are queued, and
 * `Tick` replays them once every furniture entity exists. `Tick` also runs the loading screen and
 * the maid welcome, and clears home state when the player leaves a home instance. Shop lists, cost
 * and compose checks, bidding eligibility, livability level and gift lookups read the same state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;
using LANRAREL;

public class UEHomeLandMan
{
    /// <summary>
    /// Public multiplier constant; nothing in this class reads it.
    /// </summary>
    public const float BidCoef = 1.1f;

    public long homeCash; //家园金币

    /// <summary>
    /// Both tids are overwritten by every full furniture sync. `CurrentHouseTid` is the key that
    /// the house XML, default-furniture and light-shader lookups read.
    /// </summary>
    public uint CurrentLandMarkTid;     //家园地标蓝图id
    public uint CurrentHouseTid;        //家园房屋蓝图id

    /// <summary>
    /// Compared against the host player id to decide whether the host owns the home being viewed.
    /// This gates the decoration entry and the kick-out prompt.
    /// </summary>
    public long CurrentHouseOwnerId;        //当前家园房主id
    public int CurrentHouseOwnerGender;    //当前家园房主性别

    public string CurrentHouseOwnerName;	//当前家园房主名称

    /// <summary>
    /// Loaded by `Init` from the XML config manager. It stays null when that manager is missing,
    /// and then every house XML lookup returns null.
    /// </summary>
    public UEHomeInstanceConf homeInstanceInfo;

    /// <summary>
    /// Loading flags driven by `Tick`. The two init flags become true once furniture and maid
    /// entities exist. `beginWelcom` arms the one-shot maid welcome. `closeLoading` stops the
    /// loading dialog from being reopened. All four reset when the player leaves a home instance.
    /// </summary>
    bool isMaidInit = false;
    bool isFurnitureAllInit = false;
    bool beginWelcom = false;
    bool closeLoading = false;

    /// <summary>
    /// The house_state values in this object are read back by `GetHostHomeState` and the bid
    /// checks. A `tid` or `house_tid` of 0 is treated as "no landmark" or "no home" by the getters
    /// further down.
    /// </summary>
    HostHouseInfo hostHouseInfo = new HostHouseInfo();              //宿主家园信息,从服务器获取, 每次进入家园消息都会更新一次
    
    /// <summary>
    /// Holds the house the host is bidding on. `house_state` 1 marks an active bid, and
    /// `ClearOnBidHouseInfo` restores the placeholder values -1, -1, -100 and -1.
    /// </summary>
    HostHouseInfo onBid_houseinfo = new HostHouseInfo();             //当前竞拍的家园的信息

    /// <summary>
    /// Work lists for loading-time furniture. Both are filled inside one `AddNewFurniture` call,
    /// emptied at its end, and also cleared when the player leaves the home.
    /// </summary>
    List<FurnitureInitInfo> normalAddLst = new List<FurnitureInitInfo>();   //暂存需要进入的家具
    List<FurnitureInitInfo> raiseTypeLst = new List<FurnitureInitInfo>();   //暂存需要可升起的家具

    /// <summary>
    /// Data copy of every furniture piece in the current home, keyed by `index`. `statu` 1 counts
    /// as placed and any other value as in storage for the counting and lookup helpers.
    /// </summary>
    public List<Furniture_Info> Furnitures = new List<Furniture_Info>();              //家园中的家具

    /// <summary>
    /// Upserted by `house_id` in `OnMsgHouseInfo` and searched by `GetHouseInfo`. Entries are never
    /// removed here.
    /// </summary>
    public List<UEGSS2CSyncHouseInfo.house_info> houseInfoList = new List<UEGSS2CSyncHouseInfo.house_info>();       //靠近矿脉时的其他家庭信息, 但是我自己的家园会每次刷新都会收到

    /// <summary>
    /// 自定义拾取效果
    /// </summary>
    private static EasyTouch.GetCustomPickGameObject ih = null;

    /// <summary>
    /// 人物装饰设定，更新频率为500毫秒，但服务器今不提供回调，无法使用状态机
    /// </summary>
    private UECounter mCount = new UECounter();
    /// <summary>
    /// 女仆们欢迎计数器
    /// </summary>
    private UECounter mWelcomDelayCount = new UECounter();
    //存储家园开发的世界地图列表
    private List<int> openHomeWorldIds = new List<int>();

    /// <summary>
    /// Interaction start messages received while entering or loading. They are replayed by `Tick`
    /// once all furniture entities are initialised, and pruned by matching end messages.
    /// </summary>
    List<UEGSS2CHomeInteractionRe> OnInitInteractionList = new List<UEGSS2CHomeInteractionRe>();
    /// <summary>
    /// Returns true only when the XML config manager exists and the home config could be requested
    /// from it. Counters and bid state are reset either way.
    /// </summary>
    public bool Init()
    {
        // Periods of the two counters: 500 for the throttled `Tick` work, 1000 for the delay
        // before the maid welcome.
        mCount.period = 500;
        mCount.Reset(false);

        mWelcomDelayCount.period = 1000;
        mWelcomDelayCount.Reset(false);
        // This runs before the null checks below, so on a null `onBid_houseinfo` it does nothing
        // and the object is created right after with state -1.
        ClearOnBidHouseInfo();
        if (this.hostHouseInfo == null)
        {
            this.hostHouseInfo = new HostHouseInfo();
            this.hostHouseInfo.house_state = -1;
        }

       
        if (this.onBid_houseinfo == null)
        {
            this.onBid_houseinfo = new HostHouseInfo();
            this.onBid_houseinfo.house_state = -1;
        }

        if (UEXmlConfigMan.GetInstance() != null)
        {
            homeInstanceInfo = UEXmlConfigMan.GetInstance().GetConfig<UEHomeInstanceConf>(UEXmlConfigMan.ConfigType.HomeInstanceConf);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Resolves the current house's layout entry in two steps. `CurrentHouseTid` gives an
    /// `INDOOR_CONFIG`, and its `home_type` selects the `HouseInfo` whose `type` matches. The
    /// result is null when the data manager, the config or a matching entry is missing.
    /// </summary>
    public UEHomeInstanceConf.HouseInfo GetCurrentHouseXML()
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            DATA_TYPE dt;
            // A tid that resolves to another config class yields null through the `as` cast, which
            // is handled like a missing entry.
            INDOOR_CONFIG indoor_conf = dataMan.GetData(CurrentHouseTid, ID_SPACE.ID_SPACE_CONFIG, out dt) as INDOOR_CONFIG;

            if (indoor_conf != null)
            {
                return GetHouseXMLInfoByType(indoor_conf.home_type);
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search that returns the first `HouseInfo` with the given type. Duplicates after the
    /// first are ignored.
    /// </summary>
    UEHomeInstanceConf.HouseInfo GetHouseXMLInfoByType(int type)
    {
        if (homeInstanceInfo != null)
        {
            for (int i = 0; i < homeInstanceInfo.houseInfo.Count; i++)
            {
                if (homeInstanceInfo.houseInfo[i].type == type)
                {
                    return homeInstanceInfo.houseInfo[i];
                }
            }
        }
        return null;
    }

    //点击进入其他玩家的家园
    public void GoInHouse(bool b, object obj)
    {
        // Message-box style callback: only a true answer acts, and `obj` must be the `house_info`
        // of the chosen house. Entry is requested by owner id, not house id.
        if (b == true)
        {
            UEGSS2CSyncHouseInfo.house_info info = (UEGSS2CSyncHouseInfo.house_info)obj;
            if (info != null)
                UEC2SCmd.EnterHome(info.owner_id);
        }
    }

    public UEGSS2CSyncHouseInfo.house_info GetHouseInfo(int houseIndex)
    {
        for (int i = 0; i < houseInfoList.Count; i++)
        {
            if (houseInfoList[i].house_id == houseIndex)
            {
                return houseInfoList[i];
            }
        }
        return null;
    }

    //寻路到家园
    public void NavToHome(uint HomeTid, int instanceId)
    {
        // Navigates the host to the position of the pathfinding marker object registered for that
        // home tid. `instanceId` is passed through as the target instance.
        UEHomeLandObjMan homelndObjMan = UEGlobal.GetHomeLandObjMan();
        if (homelndObjMan != null)
        {
            Vector3 destPos = homelndObjMan.GetHomeLandObjPos(HomeTid, UEHomeLandObjType.Just_For_Pathfinding);
            UEGlobal.GetHostPlayer().NavToPos(destPos, instanceId, null, true, true, false);
        }
    }
    //开始装饰
    public void OnMsgBeginDecoratuin(UEGSS2CHomeBeginDecorationRe cmd)
    {
        // Result 0 grants decoration mode: it opens the decoration and joystick UIs, switches to
        // the home camera, installs the furniture picker and stops the host's auto movement.
        if (cmd.result == 0)
        {
            // 打开布置功能界面
            UEGlobal.GetUIMan().OpenDialog<DlgHomeDecoration>(false);
            UEGlobal.GetUIMan().OpenDialog<DlgJoystick>(false);

            //切换摄像机
            if (UEGlobal.GetCamCtrlMan() != null)
            {
                UEGlobal.GetCamCtrlMan().SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.HOME, true);
                UEGlobal.GetCamCtrlMan().GetCurCtrlAsHome().Init();                
            }

            // The pick delegate is static, so one instance is created lazily and shared by every
            // `UEHomeLandMan` and every later decoration session.
            if (ih == null)
            {
                ih = new EasyTouch.GetCustomPickGameObject(UEHomeCellMan.PickCurSelectedFurniture);
            }
            EasyTouch.SetCustomPickHandler(ih);    // 自定义的拾取

            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null && host.FSM != null)
            {
                host.ShowHead(false);
                host.FSM.StopAutoMove(true);
            }
        }
        else if (cmd.result == 1)
        {
            // Result 1 prompts only when the host owns the house. The yes/no box routes its answer
            // to `CallbackKick`.
            if (CurrentHouseOwnerId == UEGlobal.GetHostPlayerID())
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("HOME_DECORATION_KICK_OTHER"), string.Empty, CallbackKick, null);
            }
        }
    }

    /// <summary>
    /// Sends the kick-out request only on the OK button. The extra parameters match the message-box
    /// callback signature and are ignored.
    /// </summary>
    public void CallbackKick(DlgMsgBox.MB_BUTTON btn, object uiDataDungeon = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.HomeKickOut();          
        }
    }

    /// <summary>
    /// Upsert by house_id. Every existing entry with the same id gets the new owner, name, status
    /// and VIP level. Only when none matches is the incoming object itself added.
    /// </summary>
    public void OnMsgHouseInfo(UEGSS2CSyncHouseInfo.house_info houseInfo)
    {
        bool isInArray = false;
        for (int i = 0; i < this.houseInfoList.Count; i++)
        {
            if (this.houseInfoList[i].house_id == houseInfo.house_id)
            {
                isInArray = true;
                this.houseInfoList[i].owner_id = houseInfo.owner_id;
                this.houseInfoList[i].owner_name = houseInfo.owner_name;
                this.houseInfoList[i].statu = houseInfo.statu;
                this.houseInfoList[i].vip_level = houseInfo.vip_level;
            }
        }
        if (!isInArray)
        {
            this.houseInfoList.Add(houseInfo);
        }
    }

    /// <summary>
    /// Pushes the current house's lamp and fireplace positions, and the world's shadow direction,
    /// into global shader vectors. It reads everything through the global homeland manager rather
    /// than `this`, and does nothing without a house XML entry.
    /// </summary>
    public void SetLightShader()
    {
        if (UEGlobal.GetHomelandMan() != null)
        {
            if (UEGlobal.GetHomelandMan().GetCurrentHouseXML() != null)
            {
                // The w component is set to 1 so the shader gets a position-style vector. The
                // fireplace position below uses the same packing.
                Vector3 pos = UEGlobal.GetHomelandMan().GetCurrentHouseXML().LightPosXYZ;
                Vector4 tmp = new Vector4(pos.x, pos.y, pos.z, 1.0f);
                Shader.SetGlobalVector("_LightPostion0", tmp);

                pos = UEGlobal.GetHomelandMan().GetCurrentHouseXML().FirePlacePosXYZ;
                tmp = new Vector4(pos.x, pos.y, pos.z, 1.0f);
                Shader.SetGlobalVector("_LightPostion1", tmp);

                UEHomeFurnitureMan furnitrueMan = UEGlobal.GetFurnitureMan();
                if (furnitrueMan != null && furnitrueMan.masterWorld != null)
                {
                    int worldId = furnitrueMan.masterWorld.InstanceID;
                    InstanceInfo info = UEGlobal.GetInstanceInfo(worldId);
                    if (info != null && info.shadowEnable)
                    {
                        // The light direction comes from rotating forward by the world's shadow
                        // angles with no roll. For example, X 0 and Y 90 turn (0,0,1) into
                        // (1,0,0), and X 90 with Y 0 gives (0,-1,0). Nothing is set when shadows
                        // are disabled or the world info is missing.
                        Quaternion quaternion = new Quaternion();
                        quaternion.eulerAngles = new Vector3(info.shadowRotationX, info.shadowRotationY, 0.0f);
                        Vector3 direction = (quaternion * Vector3.forward).normalized;
                        Shader.SetGlobalVector("_DirLight", direction);
                    }
                }             

            }
        }
    }

    /// <summary>
    /// 添加新的家具实体
    /// </summary>
    /// <param name="infos"></param>
    /// <param name="isCurrentBuy"></param>
    public void AddNewFurniture(UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[] infos, bool isCurrentBuy)
    {
        // Returns before touching the data list when either manager is missing, so no
        // `Furniture_Info` is recorded in that case.
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEHomeCellMan homeCellMan = UEGlobal.GetHomeCellMan();
        if (furnitureMan == null || homeCellMan == null)
        {
            return;
        }
        // Holds raise-type pieces (put_type 1 or 2) bought in this call. They are created after
        // the loop and then selected, so they come after the rest of the batch.
        List<FurnitureInitInfo> selectRaiseLst = new List<FurnitureInitInfo>();   //本次购买的可升起家具, 添加后需要选中
        for (int i = 0; i < infos.Length; i++)
        {
            UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo info = infos[i];

            Furniture_Info homeInfo = new Furniture_Info();
            homeInfo.SetDataFromCmd(info);
            // The data copy is recorded for every info even when the data manager or furniture
            // config is missing. Entities are only handled when the config resolves.
            this.Furnitures.Add(homeInfo);

            DATA_TYPE dt;
            DataMan dataMan = UEGlobal.GetDataMan();
            if (dataMan != null)
            {
                FURNITURE_CONFIG furniture_conf = dataMan.GetData((uint)info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
                if (furniture_conf != null)
                {
                    // Statu 0 means the piece went to storage. Its entity and its preview entity
                    // are both deleted after any purchase notice. Buy_type 3 gets the
                    // compose-success notice and the cart animation, and other buy types get the
                    // warehouse notice.
                    if (info.statu == 0)
                    {//如果是购买的，并且是被合并了就直接删除库存中的家具实体

                        if (isCurrentBuy)   //如果是新加的 就弹出不同消息
                        {

                            if (furniture_conf.buy_type == 3)
                            {
                                //返回后提示合成成功
                                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOME_COMPOSE_OK_IN_WAREHOUSE"), furniture_conf.name), DlgTipMan.MessageType.SUCCES,false);

                                DlgHomeShoppingCart DlgShoppingCart = UEGlobal.GetUIMan().GetDialog<DlgHomeShoppingCart>();
                                if (DlgShoppingCart != null)
                                {
                                    DlgShoppingCart.PlayTweenByMid(info.previewId);
                                }
                            }
                            else
                            {
                                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOME_BUY_OK_IN_WAREHOUSE"), furniture_conf.name), DlgTipMan.MessageType.ERROR, false);
                            }
                        }
                        // Both deletes run even when not buying, so a stored piece in a sync
                        // leaves no entity under its index or preview id.
                        furnitureMan.DeleteFurnitureByIndex(info.index);
                        furnitureMan.DeleteFurnitureByIndex(info.previewId);
                    }
                    else
                    {
                        // Placed piece: an init record is built from the cell position, direction
                        // and tid, and its mid is the furniture index.
                        FurnitureInitInfo farmitureinitinfo = new FurnitureInitInfo();
                        farmitureinitinfo.dirType = info.dir;
                        farmitureinitinfo.mid = info.index;
                        farmitureinitinfo.cellX = info.cellX;
                        farmitureinitinfo.cellZ = info.cellZ;
                        farmitureinitinfo.tid = (uint)info.tid;
                        // Marks entities that come from a sync rather than a fresh purchase, so
                        // the furniture manager can tell the two apart.
                        farmitureinitinfo.isLoadingInit = !isCurrentBuy;
                        if (isCurrentBuy)
                        {
                            if (furniture_conf.buy_type == 3)
                            {
                                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_DECORATION_COMPOSE_SUCCESS"), DlgTipMan.MessageType.SUCCES, false);
                                DlgHomeShoppingCart DlgShoppingCart = UEGlobal.GetUIMan().GetDialog<DlgHomeShoppingCart>();
                                if (DlgShoppingCart != null)
                                {
                                    DlgShoppingCart.PlayTweenByMid(info.previewId);
                                }
                                else
                                {
                                    DlgHomeDecoration DlgHomeDecorationtton = UEGlobal.GetUIMan().GetDialog<DlgHomeDecoration>();
                                    if (DlgHomeDecorationtton != null)
                                    {
                                        DlgHomeDecorationtton.PlayComposeAnim();
                                    }
                                }
                            }

                            // A fresh purchase replaces its preview entity. Raise types wait for
                            // the post-loop pass, and other types are created and selected at
                            // once.
                            furnitureMan.DeleteFurnitureByIndex(info.previewId);
                            // Put types 1 and 2 are the ones the code treats as raise types, here
                            // and in the loading branch below.
                            if (furniture_conf.put_type == 1 || furniture_conf.put_type == 2)
                            {
                                selectRaiseLst.Add(farmitureinitinfo);
                            }
                            else
                            {
                                furnitureMan.AddBuyFurniture(farmitureinitinfo, true);
                                homeCellMan.SelectFurnitureForUI(info.index);
                            }
                        }
                        else
                        {
                            // On load, SingleFixed pieces are created immediately. Raise types are
                            // queued after the normal ones, so within one call every normal piece
                            // is created before any raise-type piece.
                            if (UEHomeFurnitureMan.GetLogicType((UEHomeFurnitureType)furniture_conf.furniture_type) == FurnitureLogicType.SingleFixed)
                            {
                                furnitureMan.AddBuyFurniture(farmitureinitinfo, true);
                            }
                            else if (furniture_conf.put_type == 1 || furniture_conf.put_type == 2)
                            {
                                raiseTypeLst.Add(farmitureinitinfo);
                            }
                            else
                            {
                                normalAddLst.Add(farmitureinitinfo);
                            }
                        }
                    }
                }
            }
        }

        // Each bought raise-type piece is created and then selected for the UI, so when several
        // are bought the last one in the batch stays selected.
        for (int i = 0; i < selectRaiseLst.Count; i++)
        {
            furnitureMan.AddBuyFurniture(selectRaiseLst[i], true);
            homeCellMan.SelectFurnitureForUI(selectRaiseLst[i].mid);
        }

        // The work lists are cleared after use, which keeps a later call from creating the same
        // entities again.
        for (int i = 0; i < normalAddLst.Count; i++)
        {
            furnitureMan.AddBuyFurniture(normalAddLst[i], true);
        }
        normalAddLst.Clear();
        for (int i = 0; i < raiseTypeLst.Count; i++)
        {
            furnitureMan.AddBuyFurniture(raiseTypeLst[i], true);
        }
        raiseTypeLst.Clear();

    }

    /// <summary>
    /// 同步家园家具信息S2C
    /// </summary>
    /// <param name="cmd"></param>
    public void OnMsgSyncFurnitureInfo(UEGSS2CSyncFurnitureInfo cmd)
    {
        // Full sync of a home. The header fields must be set first because the cell reset, the
        // light shader and the default-furniture lookups all read `CurrentHouseTid`.
        CurrentHouseOwnerId = cmd.owner_id;
        CurrentLandMarkTid = (uint)cmd.landmark_tid;
        CurrentHouseTid = (uint)cmd.home_tid;
        CurrentHouseOwnerGender = cmd.gender;
        CurrentHouseOwnerName = cmd.owner_name;
        // The data list is rebuilt from scratch; `AddNewFurniture` below repopulates it with
        // isCurrentBuy false, so no purchase notices or selections occur.
        Furnitures.Clear();
        if (UEGlobal.GetHomeCellMan() != null)
        {
            UEGlobal.GetHomeCellMan().InitHouseBaseCell();
        }
        // Needs the new `CurrentHouseTid` to find the house XML, so it must stay after the
        // assignments above.
        SetLightShader();
        AddNewFurniture(cmd.infos, false);
        UEHomeMaidMan maidMan = UEGlobal.GetHomeMaidMan();
        if (maidMan != null)
        {
            // The unlocked maid list is replaced. Only the first `maid_size` entries are read, and
            // null entries or tid 0 are skipped.
            maidMan.unlockMaid.Clear();
            if (cmd.maids != null)
            {
                for (int i = 0; i < cmd.maid_size; i++)
                {
                    if (cmd.maids[i] != null && cmd.maids[i].tid > 0)
                    {
                        maidMan.AddMaid((uint)cmd.maids[i].tid);
                    }
                }
            }

            // A maid is activated only when the active slot has a positive tid.
            if (cmd._active.tid > 0)
            {
                maidMan.ActiveMaid(cmd._active.index, (uint)cmd._active.tid);
            }
        }
        UEHomeSuitMan homeSuitMan = UEGlobal.GetHomeSuitMan();
        if (homeSuitMan != null)
        {
            // Suit state is reset and recomputed from the furniture now in use, after the data
            // list has been rebuilt.
            homeSuitMan.ResetSetSuitList();
            homeSuitMan.SetSuitListWithAllFurnitureInUse();
        }

    }

    /// <summary>
    /// 购买家具回复
    /// </summary>
    /// <param name="cmd"></param>
    public void OnMsgBuyFurniture(UEGSS2CBuyFurnitureRe cmd)
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan != null)
        {
            // Buy type 1 is compose. All delayed furniture is taken out before the new pieces are
            // added and put back afterwards, then the shopping cart is refreshed.
            if (cmd.buyType == 1)//合成
            {
                // Put-out and put-in bracket `AddNewFurniture`; reversing the order would add the
                // composed pieces while the delayed furniture is still out.
                furnitureMan.DelayFurniturePutOut();
                AddNewFurniture(cmd.infos, true);
                furnitureMan.DelayFurniturePutIn();

                DlgHomeShoppingCart dlgShoppingCart = UEGlobal.GetUIMan().GetDialog<DlgHomeShoppingCart>();
                if (dlgShoppingCart != null)
                {
                    dlgShoppingCart.Refresh();
                }
            }
            else if (cmd.buyType == 0)
            {
                // Buy type 0 is a direct purchase. Only the first info's preview object is checked
                // for raise-type furniture sitting in its cells.
                List<int> lstRaise = new List<int>();
                if (cmd.infos != null && cmd.infos.Length > 0)
                {
                    // When that preview is a normal piece with mask 1 and raising allowed, the
                    // raise-type pieces in its cells are collected. Otherwise the list stays empty
                    // and the put-out/put-in calls receive no ids.
                    UEHomeFurnitureNormal DroplightObj = furnitureMan.GetFurnitureObj(cmd.infos[0].previewId) as UEHomeFurnitureNormal;
                    if (DroplightObj != null)
                    {
                        if (DroplightObj.FurnitureMask == 1 && DroplightObj.allowRaise == true)
                        {
                            lstRaise = DroplightObj.GetFurnitureInCell(CellSpecialFurnitureType.RAISE);
                        }
                    }

                    // The collected pieces are taken out during the add and put back after it.
                    // Their ids are then dropped from the delay-delete list so they are not
                    // removed later.
                    furnitureMan.DelayFurniturePutOutByList(lstRaise);
                    AddNewFurniture(cmd.infos, true);
                    furnitureMan.DelayFurniturePutInByList(lstRaise);
                    // Removal runs once per collected id, after put-in, so the put-in still sees
                    // them in the delay list.
                    for (int i = 0; i < lstRaise.Count; i++)
                    { 
                        furnitureMan.RemoveInDelayDeleteList(lstRaise[i]);
                    }
                }
            }
        }


        // Runs after every buy reply, including a missing furniture manager or an unknown buy
        // type.
        UEHomeSuitMan homeSuitMan = UEGlobal.GetHomeSuitMan();
        if (homeSuitMan != null)
        {
            homeSuitMan.SetSuitListWithAllFurnitureInUse();
        }
    }

    /// <summary>
    /// 家具升级回复
    /// </summary>
    /// <param name="cmd"></param>
    public void OnMsgUpgradeFurniture(UEGSS2CFurnitureUpgradeRe cmd)
    {
        // Only SingleFixed upgrades create a new entity here, through the purchase path with a
        // one-element array. For every upgrade the data entry named by `deleteId` is removed.
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan != null)
        {
            if (furnitureMan.isSingleFixedFurniture((uint)cmd.info.tid))
            {
                UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[] infos = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[] { cmd.info };
                AddNewFurniture(infos,true);
            }

            // Only the `Furnitures` data entry is removed here; no entity delete is issued for
            // `deleteId` in this method.
            DeleteFurnitureData(cmd.deleteId);

            DlgHomeFurnitureStore furnituresDlg = UEGlobal.GetUIMan().GetDialog<DlgHomeFurnitureStore>();
            if (furnituresDlg != null && furnituresDlg.typeView != null)
            {
                // The store dialog is rebuilt with `Init`, and the tab index read beforehand is
                // selected again so the view does not jump.
                int idx = furnituresDlg.typeView.CurSelectlIndex;
                furnituresDlg.Init();
                furnituresDlg.typeView.SelectCell(idx, true); 
            }
        }

        UEHomeSuitMan homeSuitMan = UEGlobal.GetHomeSuitMan();
        if (homeSuitMan != null)
        {
            homeSuitMan.SetSuitListWithAllFurnitureInUse();
        }
    }

    /// <summary>
    /// 放置家具
    /// </summary>
    /// <param name="cmd"></param>
    public void OnMsgPutFurniture(UEGSS2CPutFurnitureRe cmd)
    {
        // Either manager may be null. Each info is then skipped by the check inside the loop, and
        // only the suit refresh at the end runs.
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEHomeCellMan homeCellMan = UEGlobal.GetHomeCellMan();

        // Handles the server's answer to a put or take-out. Statu 0 takes a piece out and any
        // other value places or moves it. The data copy with the same index is updated either way.
        for (int i = 0; i < cmd.infos.Length; i++)
        {
            UEGSS2CSyncFurnitureInfo.Furniture_Info_GS info = cmd.infos[i];
            if (homeCellMan != null && furnitureMan != null && info != null && info.tid >= 0)
            {
                // Taking out a SingleFixed piece does nothing to its entity, because that branch
                // is empty.
                if (info.statu == 0)
                {
                    //主框架节点不能被删除 这里判断下主框架不让删除
                    if (furnitureMan.isSingleFixedFurniture((uint)info.tid))
                    {
                    }
                    //取消放入并且 当前的相机状态是家园装饰状态
                    //不是在布置状态删除家具的话就会直接跳出
                    else if (UEGlobal.GetCamCtrlMan() != null)
                    {
                        // The entity is deleted only while the current camera controller is the
                        // home one. Otherwise its entity is left as it is, though the data entry
                        // below is still updated.
                        UEHomeCameraCtrl homeCtrl = UEGlobal.GetCamCtrlMan().GetCurCtrlAsHome();
                        if (homeCtrl != null)
                        {
                            // After the delete, the cell position of the current selection is
                            // reset through the global cell manager.
                            furnitureMan.DeleteFurnitureByIndex(info.index);
                            UEGlobal.GetHomeCellMan().ResetCurrentSelectFurnitureCellPos();
                        }
                    }
                }
                else
                {
                    // Placement record; unlike the purchase path, `isLoadingInit` is not set here.
                    FurnitureInitInfo farmitureinitinfo = new FurnitureInitInfo();
                    farmitureinitinfo.dirType = info.dir;
                    farmitureinitinfo.mid = info.index;
                    farmitureinitinfo.cellX = info.cellX;
                    farmitureinitinfo.cellZ = info.cellZ;
                    farmitureinitinfo.tid = (uint)info.tid;
                    // SingleFixed pieces are created anew (second argument false instead of true)
                    // and selected in decoration mode. Other pieces only have their entity moved
                    // to the new cell and direction.
                    if (furnitureMan.isSingleFixedFurniture(farmitureinitinfo.tid))
                    {
                        furnitureMan.AddBuyFurniture(farmitureinitinfo, false);
                        homeCellMan.SelectFurnitureInDecorate(farmitureinitinfo.mid);
                    }
                    else
                    {
                        // Assumes the entity with this mid already exists; this path never creates
                        // one.
                        furnitureMan.SetFurniturePos(farmitureinitinfo);
                    }
                }

                // Every data entry with a matching index is overwritten. A put reply for an index
                // not in `Furnitures` updates nothing.
                for (int j = 0; j < this.Furnitures.Count; j++)
                {

                    if (Furnitures[j].index == info.index)
                    {
                        Furnitures[j].SetDataFromCmd(info);
                    }
                }
            }
        }

        UEHomeSuitMan homeSuitMan = UEGlobal.GetHomeSuitMan();
        if (homeSuitMan != null)
        {
            homeSuitMan.SetSuitListWithAllFurnitureInUse();
        }
    }

    /// <summary>
    /// 存入数据中的主页家园数据
    /// </summary>
    /// <param name="Mid"></param>
    /// <param name="putIn"></param>
    public void PutFurnitureData(int Mid, bool putIn)
    {
        // Sets statu to 1 for put-in and 0 for take-out on every entry with that index. This is
        // the pair that the count and lookup helpers read.
        for (int i = 0; i < this.Furnitures.Count; i++)
        {

            if (this.Furnitures[i].index == Mid)
            {
                Furnitures[i].statu = putIn == false ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// 删除数据中的家具数据
    /// </summary>
    /// <param name="Mid"></param>
    public void DeleteFurnitureData(int Mid)
    {
        // Removes entries whose index equals Mid from the data list only; entities are not
        // touched.
        for (int i = 0; i < this.Furnitures.Count; i++)
        {
            if (this.Furnitures[i].index == Mid)
            {
                Furnitures.RemoveAt(i);
            }
        }
    }

    //家具交互操作
    public void OnMsgStarInteractionAction(UEGSS2CHomeInteractionRe cmd)
    {
        // A visible loading dialog counts as entering, so the interaction is deferred in that case
        // as well.
        bool isLoading = false;
        DlgLoading loading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
        if (loading != null && loading.IsShow())
        {
            isLoading = true;
        }

        // Deferred messages get isEnter forced to true before queueing, so replay from `Tick`
        // always uses the entering form.
        if (cmd.isEnter || isLoading)
        {
            cmd.isEnter = true;
            OnInitInteractionList.Add(cmd);
        }
        else
        {
            StarInteraction(cmd.furniture_index, cmd.interaction_index, cmd.roleId, cmd.isEnter);
        }       
    }

    /// <summary>
    /// Starts an interaction on one furniture object. It blocks the object's interaction trigger
    /// and records the player on the hang point and the hang point on the player. It then moves
    /// that player's state machine into the interaction state and turns the player toward the
    /// furniture. Nothing happens when the furniture entity or its interact operator is missing.
    /// </summary>
    public void StarInteraction(int furnitureIndex, int interactIndex, long playerID, bool isEnter)
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan != null)
        {
            UEHomeFurnitureObjBase furniture = furnitureMan.GetFurnitureObj(furnitureIndex);
            if (furniture != null && furniture.InteractOperate != null)
            {
                //正式进入之前就 设定当前互动事件不可触发
                furniture.InteractOperate.isEventActive = false;
                // A hang point that is not the expected hang-point type, or is absent, simply is
                // not tagged with the player.
                UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT hangInteract = furniture.InteractOperate.GetFurnitureHang(interactIndex) as UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT;
                if (hangInteract != null)
                {
                    hangInteract.isUsingPlayerId = playerID;
                }
                // The player lookup uses the id from the message, so other players' interactions
                // are animated as well as the host's.
                UEPlayer player = UEGlobal.GetPlayer(playerID);
                if (player != null && player.furnitureInteract != null)
                {
                    player.furnitureInteract.furnitureId = furnitureIndex;
                    player.furnitureInteract.hangInteractId = interactIndex;

                    // Host and other players have different state-machine types, so each branch
                    // fires the same event and looks up its own interaction state.
                    if (player.IsHostPlayer())
                    {
                        UEHostPlayer host = player as UEHostPlayer;
                        if (host != null && host.FSM != null)
                        {
                            host.FSM.OnEvent(EVENT_ID.EVENT_FURNITURE_INTERACTION);
                            var state = host.FSM.GetCurStateAs_FunritureInteraction();
                            if (state != null)
                            {
                                state.RoteToInteract(furniture,isEnter);
                            }
                        }
                    }
                    else
                    {
                        UEElsePlayer other = player as UEElsePlayer;
                        if (other != null && other.FSM != null)
                        {
                            other.FSM.OnEvent(EVENT_ID.EVENT_FURNITURE_INTERACTION);
                            var state = other.FSM.GetCurStateAs_FunritureInteraction();
                            if (state != null)
                            {
                                state.RoteToInteract(furniture,isEnter);
                            }
                        }
                    }
                }
            }
        }
    }

    //结束家具互动行为
    public void OnMsgEndInteractionAction(UEGSS2CHomeInteractionEndRe cmd)
    {
        // Queued start messages for the same role, furniture and hang point are dropped, so a
        // start that ended during loading is not replayed by `Tick`.
        for (int i = 0; i < OnInitInteractionList.Count; i++)
        {
            UEGSS2CHomeInteractionRe tmp = OnInitInteractionList[i];
            if (tmp != null && tmp.roleId == cmd.roleId && tmp.furniture_index == cmd.furniture_index && tmp.interaction_index == cmd.interaction_index)
            {
                OnInitInteractionList.RemoveAt(i);
            }
        }

        // Ends the interaction whether or not a queued start was found.
        EndInteraction(cmd.roleId, cmd.furniture_index, cmd.interaction_index);

        
    }

    /// <summary>
    /// The server's furniture and hang ids win. A mismatch with the player's record is logged and
    /// overwritten before the state machine is told to end.
    /// </summary>
    public void EndInteraction(long playerId, int furnitureId, int interactionId)
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();

        UEPlayer player = UEGlobal.GetPlayer(playerId);
        if (player != null && player.furnitureInteract != null)
        {
            // Example: the server says 12_0 while the client holds 12_1. The error is logged and
            // the player's record becomes 12_0.
            if (player.furnitureInteract.furnitureId != furnitureId || player.furnitureInteract.hangInteractId != interactionId)
            {
                UELogMan.LogError("player.furnitureInteract data is not same! server is:" + furnitureId + "_" + interactionId 
                    + "client is "+player.furnitureInteract.furnitureId+"_"+player.furnitureInteract.hangInteractId);
                player.furnitureInteract.furnitureId = furnitureId;
                player.furnitureInteract.hangInteractId = interactionId;
            }

            // The interaction event is fired again and the current interaction state is then
            // switched to END. If the event leaves the machine in another state, the lookup
            // returns null and no END is set.
            UEHostPlayer hostPlayer = player as UEHostPlayer;
            if (hostPlayer != null)
            {
                //如果是主角的话
                if (hostPlayer != null && hostPlayer.FSM != null)
                {
                    hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_FURNITURE_INTERACTION);
                    var state = hostPlayer.FSM.GetCurStateAs_FunritureInteraction();
                    if (state != null)
                    {
                        state.state = UEHostStateFunritureInteraction.State.END;
                    }
                }
                
            }
            else
            {
                UEElsePlayer other = player as UEElsePlayer;
                if (other != null && other.FSM != null)
                {
                    other.FSM.OnEvent(EVENT_ID.EVENT_FURNITURE_INTERACTION);
                    UEElsePlayerStateFunritureInteraction state = other.FSM.GetCurStateAs_FunritureInteraction();
                    if (state != null)
                    {
                        state.state = UEElsePlayerStateFunritureInteraction.State.END;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans the full shop list, not only owned pieces. It returns true at the first tid that
    /// cannot take a base upgrade and passes the silent compose check. Without an upgrade manager,
    /// no tid is checked and the result is false.
    /// </summary>
    public bool isAnyOneCanCompose()
    {
        //获取家具详细信息
        Dictionary<int, Dictionary<int, List<uint>>> dictList = GetShopList(false);
        foreach (KeyValuePair<int, Dictionary<int, List<uint>>> pair in dictList)
        {
            if (pair.Value != null)
            {
                Dictionary<int, List<uint>> dict = pair.Value;
                foreach (KeyValuePair<int, List<uint>> pair2 in dict)
                {
                    if (pair2.Value != null)
                    {
                        List<uint> lst = pair2.Value;
                        for (int i = 0; i < lst.Count; i++)
                        {
                            // Tids for which `CanUpgradeBase` is true are skipped, so upgradeable
                            // pieces never count as composable here.
                            if (UEGlobal.GetHomeFunitureUpgradeMan() != null && UEGlobal.GetHomeFunitureUpgradeMan().CanUpgradeBase(lst[i]) == false)
                            {
                                if (this.isFurnitureCanCompose(lst[i], false))
                                {
                                    return true;
                                } 
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    //获取商店的滚动列表
    public Dictionary<int, Dictionary<int, List<uint>>> GetShopList(bool isOnlyOwn)
    {
        // Thin wrapper; the shape is SpecialType, then DetailType, then the list of furniture
        // tids.
        return GetShopListSelf(isOnlyOwn);
    }

    // The shop list's furniture in one list, kind after kind.
    public List<uint> GetShopTids(bool isOnlyOwn)
    {
        // Flattening follows dictionary enumeration order. Inner lists that stayed empty add
        // nothing.
        List<uint> all = new List<uint>();
        foreach (Dictionary<int, List<uint>> types in GetShopList(isOnlyOwn).Values)
        {
            foreach (List<uint> tids in types.Values)
            {
                all.AddRange(tids);
            }
        }
        return all;
    }

    //用Tid去拿商店的滚动列表
    public Dictionary<int, Dictionary<int, List<uint>>> GetShopListSelf(bool isOnlyOwn)
    {

        // Builds the two-level grouping from the filtered furniture list. Each item first finds or
        // creates its SpecialType map and then its DetailType list.
        Dictionary<int, Dictionary<int, List<uint>>> shopList = new Dictionary<int, Dictionary<int, List<uint>>>();
        List<UIDataHomeFurniture> homeFurnitrue = GetHomeFurniture(isOnlyOwn);

        for (int i = 0; i < homeFurnitrue.Count; i++)
        {
            // A missing key leaves `dict` null, which is how the three branches tell a new
            // SpecialType from a new DetailType.
            Dictionary<int, List<uint>> dict;
            shopList.TryGetValue(homeFurnitrue[i].SpecialType, out dict);
            if (dict != null)
            {
                List<uint> lst;
                dict.TryGetValue(homeFurnitrue[i].DetailType, out lst);
                if (lst != null)
                {
                    if (CanAddInDataLst(isOnlyOwn, homeFurnitrue[i].DataID))
                    {
                        lst.Add(homeFurnitrue[i].DataID);
                    }
                }
                else
                {
                    // The DetailType list is created even when the item itself is filtered out, so
                    // with isOnlyOwn true a category can appear with an empty list.
                    lst = new List<uint>();
                    if (CanAddInDataLst(isOnlyOwn, homeFurnitrue[i].DataID))
                    {
                        lst.Add(homeFurnitrue[i].DataID);
                    }
                    dict.Add(homeFurnitrue[i].DetailType, lst);
                }


            }
            else
            {
                List<uint> lst = new List<uint>();
                if (CanAddInDataLst(isOnlyOwn, homeFurnitrue[i].DataID))
                {
                    lst.Add(homeFurnitrue[i].DataID);
                }
                dict = new Dictionary<int, List<uint>>();
                dict.Add(homeFurnitrue[i].DetailType, lst);
                shopList.Add(homeFurnitrue[i].SpecialType, dict);

            }
        }

        return shopList;
    }

    //是否可以添加进数据列表
    bool CanAddInDataLst(bool isOnlyOwn, uint Fid)
    {
        // With isOnlyOwn true, a tid is kept only when at least one copy is not placed, using the
        // third count from `GetFurnitureNumByTid`. With false, every tid is kept.
        bool isAdd = false;

        if (isOnlyOwn)
        {
            if (GetFurnitureNumByTid(Fid)[2] > 0)
            {
                isAdd = true;
            }
            else
            {
                isAdd = false;
            }
        }
        else
        {
            isAdd = true;
        }

        return isAdd;
    }

    //拿到滚动列表
    List<UIDataHomeFurniture> GetHomeFurniture(bool isOnlyOwn)
    {
        // Filters the shop data. Default items appear only when they are one of the current
        // house's seven defaults. Other items go through the type rules in `CanAddInList`.
        List<UIDataHomeFurniture> hFurnitures = new List<UIDataHomeFurniture>();
        List<UIDataHomeFurniture> homeFurnitrue = UIDataUtil.GetLstHomeFurniture();

        for (int i = 0; i < homeFurnitrue.Count; i++)
        {
            bool isExist = false;
            //如果是默认的话就 要判断家园房子里有没有默认的蓝图
            if (homeFurnitrue[i].isDefault)
            {
                //默认的滚动列表  必须是当前房屋对应的默认的才能出来
                if (isCurrentHouseDefautId(homeFurnitrue[i].DataID))
                {
                    isExist = true;
                }
            }
            else
            {
                if (CanAddInList(homeFurnitrue[i].DataID, isOnlyOwn))
                {
                    isExist = true;
                }
            }

            if (isExist)
            {
                hFurnitures.Add(homeFurnitrue[i]);
            }
        }


        return hFurnitures;
    }

    /// <summary>
    /// Rebuilds the default id list on every call, one config lookup per shop item that is marked
    /// default.
    /// </summary>
    bool isCurrentHouseDefautId(uint tid)
    {
        List<uint> dataId = GetFurnitureDefautIds();
        for (int i = 0; i < dataId.Count; i++)
        {
            if (dataId[i] == tid)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the seven default tids of the current house's indoor config. The list is empty when
    /// the config is missing, so no default item passes.
    /// </summary>
    List<uint> GetFurnitureDefautIds()
    {
        List<uint> ids = new List<uint>();

        DATA_TYPE dt;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            INDOOR_CONFIG indoor_conf = dataMan.GetData(CurrentHouseTid, ID_SPACE.ID_SPACE_CONFIG, out dt) as INDOOR_CONFIG;
            if (indoor_conf != null)
            {
                ids.Add((uint)indoor_conf.default_ceiling_tid);
                ids.Add((uint)indoor_conf.default_door_tid);
                ids.Add((uint)indoor_conf.default_fireplace_tid);
                ids.Add((uint)indoor_conf.default_floot_tid);
                ids.Add((uint)indoor_conf.default_light_tid);
                ids.Add((uint)indoor_conf.default_wall_tid);
                ids.Add((uint)indoor_conf.default_window_tid);
            }
        }

        return ids;
    }

    //是否可以添加进列表
    //原来说是针对四个主体的 吧墙顶地窗加了进去
    bool CanAddInList(uint Tid, bool isOnlyOwn)
    {

        // A tid without a furniture config is rejected by the final return.
        DATA_TYPE dt;
        FURNITURE_CONFIG furniture_conf = UEGlobal.GetDataMan().GetData(Tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        if (furniture_conf != null)
        {
            // Decorative types are always listed. Structural types (wall, ceiling, floor, window,
            // door) need the rules below. Any other type is not listed.
            switch ((UEHomeFurnitureType)furniture_conf.furniture_type)
            {
                case UEHomeFurnitureType.NORMAL:        //普通家具
                case UEHomeFurnitureType.MURAL:         //壁挂
                case UEHomeFurnitureType.CARPET:        //地毯
                case UEHomeFurnitureType.DROPLIGHT:     //吊灯
                case UEHomeFurnitureType.FIREPLACE:     //壁炉
                    {
                        return true;
                    }

                case UEHomeFurnitureType.WALL:      //墙皮
                case UEHomeFurnitureType.CEILING:   //顶
                case UEHomeFurnitureType.FLOOR:     //地板
                case UEHomeFurnitureType.WINDOW:    //窗
                case UEHomeFurnitureType.DOOR:      //门
                    {
                        //只有拥有者才能购买选择其他的但是可以升级
                        if (UEGlobal.GetHomeCellMan() != null && UEGlobal.GetHomeCellMan().CanPutFurnitureInCurrentHouse(Tid) == false)
                        {
                            // A structural piece that cannot be put in the current house is listed
                            // only in the owned-only view, and only if the upgrade manager allows
                            // a base upgrade for it. Otherwise it is hidden.
                            if (isOnlyOwn)
                            {
                                UEHomeFunitureUpgradeMan upgradeMan = UEGlobal.GetHomeFunitureUpgradeMan();
                                if (upgradeMan != null)
                                {
                                    if (upgradeMan.CanUpgradeBase(Tid))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                return false;
                            }
                            else
                            {
                                return false;
                            }

                        }
                        else
                        {
                            return true;
                        }
                    }
            }
        }

        // Reached for a missing config and for furniture types the switch does not name.
        return false;
    }

    //获取家具数量
    public int[] GetFurnitureNumByTid(uint Tid)
    {

        // Returns [total, placed, stored] for one tid; placed means statu 1 and stored means any
        // other statu. Example: three copies with statu 1, 0 and 0 give [3, 1, 2].
        int[] lstCount = new int[3];
        for (int i = 0; i < this.Furnitures.Count; i++)
        {
            if (this.Furnitures[i].tid == Tid)
            {
                lstCount[0] += 1;
                if (this.Furnitures[i].statu == 1)
                {
                    lstCount[1] += 1; //占用中的数量
                }
                else
                {
                    lstCount[2] += 1;//未占用的数量
                }
            }
        }

        return lstCount;
    }

    //获取一个未使用的家具实体
    public int GetFirstUnusedFurniture(uint Tid)
    {
        // Returns the index of the first stored (statu 0) copy in list order, or -1 when there is
        // none.
        for (int i = 0; i < this.Furnitures.Count; i++)
        {
            if (this.Furnitures[i].tid == Tid && this.Furnitures[i].statu == 0)
            {
                return Furnitures[i].index;
            }
        }

        return -1;
    }

    //获取使用同一个tid的家具中的index  可以削弱重复获取代码
    public List<int> GetInUseFurnitureMidsByTid(uint Tid)
    {
        // Collects the indexes of placed copies of a tid, in list order. The list is empty when
        // none are placed.
        List<int> mids = new List<int>();
        if (Furnitures != null)
        {
            for (int i = 0; i < Furnitures.Count; i++)
            {
                if (Furnitures[i].tid == Tid && Furnitures[i].statu == 1)
                {
                    mids.Add(Furnitures[i].index);
                }
            }
        }
        return mids;
    }

    /// <summary>
    /// The current world must exist; its instance id is then matched against the configured house
    /// instances.
    /// </summary>
    public bool IsInHomeInstance()
    {
        UEWorld currentWorld = UEGlobal.GetCurWorld();
        if (currentWorld != null)
        {
            return IsHomeInstance(UEGlobal.GetCurWorld().InstanceID);
        }
        return false;
    }

    //家园实例判断
    public bool IsHomeInstance(int instanceId)
    {
        // The current world is checked again here, so this returns false without a world even for
        // a listed id.
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        if (UEGlobal.GetCurWorld() != null && conf != null && conf.houseInstanceIds != null)
        {
            for (int i = 0; i < conf.houseInstanceIds.Length; i++)
            {
                if (instanceId == conf.houseInstanceIds[i])
                {
                    return true;
                }
            }
        }

        return false;
    }

    //判断家园中的家具列表是否可以购买,返回家园币需求和cash需求
    public void GetFurnitureListCost(List<int> furnitureTids, out int OnlyHomeCoin, out int OnlyCash, out int HomeCoinFirst)
    {
        // The list holds furniture object ids, since each one is looked up with `GetFurnitureObj`
        // and priced by that object's TID. Ids without an object add nothing. Example: objects
        // priced 30 with buy_type 0 and 50 with buy_type 2 give home coin 30, cash 0 and
        // coin-first 50.
        OnlyHomeCoin = 0;
        OnlyCash = 0;
        HomeCoinFirst = 0;

        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureTids != null && furnitureMan != null)
        {
            int HomeCoin = 0;
            int Cash = 0;
            int HomeCoinFirstPrice = 0;
            for (int i = 0; i < furnitureTids.Count; i++)
            {
                UEHomeFurnitureObjBase base_furniture = furnitureMan.GetFurnitureObj(furnitureTids[i]);
                if (base_furniture != null)
                {
                    GetFurnitureCost(base_furniture.TID, out HomeCoin, out Cash, out HomeCoinFirstPrice);
                    OnlyHomeCoin += HomeCoin;
                    OnlyCash += Cash;
                    HomeCoinFirst += HomeCoinFirstPrice;
                }

            }
        }
    }

    /// <summary>
    /// Prices one tid by buy_type. Type 0 goes to home coin only, type 1 to cash only, and type 2
    /// to coin-first. Any other type, or a missing config, leaves all three at 0.
    /// </summary>
    public void GetFurnitureCost(uint furnitureTid, out int OnlyHomeCoin, out int OnlyCash, out int HomeCoinFirst)
    {
        OnlyHomeCoin = 0;
        OnlyCash = 0;
        HomeCoinFirst = 0;

        DATA_TYPE dt;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            FURNITURE_CONFIG furniture_conf = dataMan.GetData(furnitureTid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
            if (furniture_conf != null)
            {
                if (furniture_conf.buy_type == 0)
                {
                    OnlyHomeCoin = furniture_conf.price;
                }
                else if (furniture_conf.buy_type == 1)
                {
                    OnlyCash = furniture_conf.price;
                }
                else if (furniture_conf.buy_type == 2)
                {
                    HomeCoinFirst = furniture_conf.price;
                }
            }
        }
    }

    /// <summary>
    /// Checks affordability against the home-coin item count and the host's cash. It returns false
    /// if any manager or the house XML is missing. The notify flag controls messages in both this
    /// method and `CheckCash`.
    /// </summary>
    public bool IsCoinEnough(int OnlyHomeCoin, int OnlyCash, int HomeCoinFirst, bool notify = false)
    {
        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        UEHomeInstanceConf.HouseInfo home_conf = GetCurrentHouseXML();
        if (cellMan == null || furnitureMan == null || home_conf == null || hostTreasure == null)
        {
            return false;
        }

        // Without a pack set the coin count stays 0, so any positive coin requirement fails.
        int HomeCoinCount = 0;
        if (UEGlobal.GetHostPackSet() != null)
        {
            HomeCoinCount = UEGlobal.GetHostPackSet().GetItemNum(2523u, true);    //家园币
        }
        long a = 0;
        // When coins cover home-coin and coin-first prices together, only the cash-only part is
        // checked. Example: 100 coins against 60 + 30 leaves `CheckCash` with `OnlyCash`.
        if (HomeCoinCount >= OnlyHomeCoin + HomeCoinFirst)
        {
            return hostTreasure.CheckCash(OnlyCash, ref a, false, notify);
        }
        else if (HomeCoinCount >= OnlyHomeCoin)
        {
            // Coins cover the home-coin-only part but not the coin-first part, so the cash check
            // receives `OnlyCash + HomeCoinFirst - HomeCoinCount`.
            return hostTreasure.CheckCash(OnlyCash + HomeCoinFirst - HomeCoinCount, ref a, false, notify);
        }
        else
        {
            if (notify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_DECORATION_BUY_ERR_COIN"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
    }
    //判断一个列表的家具是否够购买
    public bool isFurnitureLstCanbuy(List<int> furnitureTids, bool notify = false)
    {
        int OnlyHomeCoin = 0;
        int OnlyCash = 0;
        int HomeCoinFirst = 0;
        // Sums the listed objects' prices first, then applies the same coin and cash rules as a
        // single purchase.
        GetFurnitureListCost(furnitureTids, out OnlyHomeCoin, out OnlyCash, out HomeCoinFirst);
        return IsCoinEnough(OnlyHomeCoin, OnlyCash, HomeCoinFirst, notify);

    }

    //判断家具是否可以购买
    public bool isFurnitureCanBuy(uint furnitureTid, bool notify = false)
    {
        // Single-tid version of the list check above.
        int OnlyHomeCoin = 0;
        int OnlyCash = 0;
        int HomeCoinFirst = 0;
        GetFurnitureCost(furnitureTid, out OnlyHomeCoin, out OnlyCash, out HomeCoinFirst);
        return IsCoinEnough(OnlyHomeCoin, OnlyCash, HomeCoinFirst, notify);
    }

    //判断家具组合方式
    public bool isFurnitureCanCompose(uint furnitureTid, bool notify = false)
    {
        // Returns false without a message when a manager or the house XML is missing.
        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        UEHomeInstanceConf.HouseInfo home_conf = GetCurrentHouseXML();
        if (cellMan == null || furnitureMan == null || home_conf == null || hostTreasure == null)
        {
            return false;
        }

        DATA_TYPE dt;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan != null)
        {
            FURNITURE_CONFIG furniture_conf = dataMan.GetData(furnitureTid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
            if (furniture_conf != null)
            {
                // The furniture's `home_type` is a bit mask tested against the current house's
                // bit. Example: a high-quality house gives 4, and home_type 6 & 4 = 4 allows it;
                // home_type 3 & 4 = 0 forbids it.
                if ((GetCurrentHouseTypeMask() & furniture_conf.home_type) <= 0)
                {
                    if (notify)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HOME_DECORATION_COMPOSE_FORBID_HOUSE"), DlgTipMan.MessageType.ERROR, false);
                    }
                    //不支持的家具类型。
                    return false;
                }

                //如果是单个的类型就不能再买了
                if (UEHomeFurnitureMan.GetLogicType((UEHomeFurnitureType)furniture_conf.furniture_type) == FurnitureLogicType.SingleFixed)
                {
                    // A SingleFixed tid that already has any copy, placed or stored, cannot be
                    // composed again; this returns without a message.
                    int[] Nums = GetFurnitureNumByTid(furnitureTid);
                    if (Nums[0] > 0)
                    {
                        return false;
                    }
                }

                // Only buy_type 3 can succeed. Every other type falls through to the item-shortage
                // message and false.
                if (furniture_conf.buy_type == 3)
                {
                    int Ticlets = 0;
                    if (UEGlobal.GetHostPackSet() != null)
                    {
                        Ticlets = UEGlobal.GetHostPackSet().GetItemNum(2523u, true);    //家园币
                        // The coin count must reach `mixture_price` and the host livability must
                        // reach `need_livable`. A shortfall in either also falls through to the
                        // item-shortage message.
                        if (Ticlets >= furniture_conf.mixture_price && GetHostHomeLivable() >= furniture_conf.need_livable)
                        {
                            if (furniture_conf.mixture != null)
                            {
                                // Every positive material id must have at least the matching
                                // `mixture_number` in the pack; the first shortage returns false.
                                // A null mixture array is treated as failure.
                                for (int i = 0; i < furniture_conf.mixture.Length; i++)
                                {
                                    if (furniture_conf.mixture[i] > 0)
                                    {
                                        int num = UEGlobal.GetHostPackSet().GetItemNum((uint)furniture_conf.mixture[i], true);
                                        if (num < furniture_conf.mixture_number[i])
                                        {
                                            if (notify)
                                            {
                                                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_DECORATION_BUY_ERR_ITEM"), DlgTipMan.MessageType.ERROR, false);
                                            }
                                            return false;
                                        }
                                    }
                                }

                                return true;
                            }
                        }


                    }
                }


            }
        }
        // Shared failure exit; it always shows the item-shortage text when notify is set, whatever
        // the actual cause.
        if (notify)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HOME_DECORATION_BUY_ERR_ITEM"), DlgTipMan.MessageType.ERROR, false);
        }

        return false;

    }

    /// <summary>
    /// Returns 0 when the house XML is missing; a 0 mask makes every compose check fail.
    /// </summary>
    public uint GetCurrentHouseTypeMask()
    {
        if (GetCurrentHouseXML() != null)
        {
            UEHouseType type = (UEHouseType)GetCurrentHouseXML().type;
            return GetHouseTypeMask(type);
        }
        return 0;
    }

    /// <summary>
    /// Maps the four house qualities to single bits 1, 2, 4 and 8 so they can be ANDed with
    /// furniture masks. Unknown values map to 0.
    /// </summary>
    public uint GetHouseTypeMask(UEHouseType mask)
    {
        switch (mask)
        {
            case UEHouseType.HOUSE_NORMAL_QUALITY:
                return 1;
            case UEHouseType.HOUSE_MEDIUM_QUALITY:
                return 2;
            case UEHouseType.HOUSE_HIGH_QUALITY:
                return 4;
            case UEHouseType.HOUSE_VERY_HIGH_QUALITY:
                return 8;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 设定女仆欢迎刷新计数器
    /// </summary>
    public void Tick(uint delTime)
    {
        // Does nothing unless all four managers and the host state machine exist. In that case the
        // leave-home reset below also waits.
        UEHomeCellMan homeCellMan = UEGlobal.GetHomeCellMan();
        UEHomeFurnitureMan furnitruMan = UEGlobal.GetFurnitureMan();
        UEMaidObjMan maidObjMan = UEGlobal.GetMaidObjMan();
        UEHomeMaidMan HomeMaidMan = UEGlobal.GetHomeMaidMan();

        if (homeCellMan == null || furnitruMan == null || maidObjMan == null || HomeMaidMan == null)
        {

            return;
        }
        if (UEGlobal.GetHostPlayer() == null || UEGlobal.GetHostPlayer().FSM == null)
        {

            return;
        }

        // Outside a home instance, all loading flags, work lists, furniture data, unlocked maids
        // and cell data are cleared. The welcome counter is reset and the home board UI hidden, so
        // the next entry starts fresh.
        if (!IsInHomeInstance())
        {
            isFurnitureAllInit = false;
            isMaidInit = false;
            beginWelcom = false;
            closeLoading = false;
            normalAddLst.Clear();
            raiseTypeLst.Clear();
            Furnitures.Clear();
            if (HomeMaidMan.unlockMaid != null)
            {
                HomeMaidMan.unlockMaid.Clear();
            }

            if (homeCellMan.homeCellsZX != null)
            {
                homeCellMan.homeCellsZX.Clear();
            }

            mWelcomDelayCount.Reset(false);

            UEGlobal.GetUIMan().HideDialog<DlgHomeBoardPush>();
            return;
        }

        // Inside a home the board UI is requested on every tick, not only every 500.
        UEGlobal.GetUIMan().OpenDialog<DlgHomeBoardPush>(false);



        if (mCount != null)
        {
            // The block below runs when the counter reports its period has elapsed, and the
            // counter is reset at its end.
            if (mCount.IncCounter(delTime))
            {
                bool vualeInterlation = false;
                // The decoration entry shows only for the owner and only while the host is not in
                // the furniture-interaction state.
                if (UEGlobal.GetHostPlayerID() == this.CurrentHouseOwnerId)
                {
                    var hostFunritureInteractionState = UEGlobal.GetHostPlayer().FSM.GetCurStateAs_FunritureInteraction();
                    if (hostFunritureInteractionState == null)
                    {
                        vualeInterlation = true;
                    }
                }
                //处于家具互动的过程中 不显示装饰入口界面
                if (vualeInterlation)
                {
                    UEGlobal.GetUIMan().OpenDialog<DlgHomeDecorationPush>(false);
                }
                else
                {
                    UEGlobal.GetUIMan().CloseDialog<DlgHomeDecorationPush>();
                }


                // Loading phase: it runs only until both furniture and maid entities are ready.
                if (!this.isFurnitureAllInit || !this.isMaidInit)
                {
                    // The first time all furniture entities exist, the queued interactions are
                    // replayed in arrival order and the queue is emptied.
                    if (!this.isFurnitureAllInit && furnitruMan.IsAllFurnitureEntityInit())
                    {
                        isFurnitureAllInit = true;
                        for (int i = 0; i < OnInitInteractionList.Count; i++)
                        {
                            if (OnInitInteractionList[i] != null)
                            {
                                StarInteraction(OnInitInteractionList[i].furniture_index, OnInitInteractionList[i].interaction_index, OnInitInteractionList[i].roleId, OnInitInteractionList[i].isEnter);
                            }
                        }

                        OnInitInteractionList.Clear();
                        
                    }

                    // Maids are checked separately, so furniture and maids may finish on different
                    // ticks.
                    if (!isMaidInit && maidObjMan.IsAllMaidEntityInit())
                    {
                        this.isMaidInit = true;
                    }

                    //都准备好了。
                    if (this.isFurnitureAllInit && this.isMaidInit)
                    {
                        // Both ready: the welcome is armed, the host is repositioned inside the
                        // home, and the loading dialog is closed for good.
                        beginWelcom = true;
                        closeLoading = true;
                        //设定家园中的角色出现的坐标
                        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                        if (hostPlayer != null)
                        {
                            hostPlayer.ResetPos();
                        }

                        UEGlobal.GetUIMan().CloseDialog<DlgLoading>();
                    }


                    // Until then, each pass reopens the loading dialog and, when shown, asks it to
                    // close after a 1.0 delay.
                    if (!closeLoading)
                    {
                        DlgLoading dlgLoading = UEGlobal.GetUIMan().OpenDialog<DlgLoading>(false);
                        if (dlgLoading != null && dlgLoading.IsShow())
                        {
                            dlgLoading.DelayClose(1.0f);
                        }
                    }



                }

                // The single fixed droplight stays visible outside decoration mode. While the home
                // camera is active it shows only when it is the piece selected for the UI.
                UEHomeFurnitureSingleFixed furniture = furnitruMan.GetSingleFixedFurnitureByType(UEHomeFurnitureType.DROPLIGHT);
                if (furniture != null)
                {
                    bool ActiveDropLight = true;
                    // The home camera controller is used as the sign of decoration mode.
                    if (UEGlobal.GetCamCtrlMan() != null && UEGlobal.GetCamCtrlMan().GetCurCtrlAsHome() != null)
                    {
                        if (furniture.MID == homeCellMan.CurrrentSelectForUI)
                        {
                            ActiveDropLight = true;
                        }
                        else
                        {
                            ActiveDropLight = false;
                        }
                    }

                    furniture.Visible = ActiveDropLight;
                }

                // Resets the counter only after a firing, so the 500 period restarts from this
                // point.
                mCount.Reset(false);
            }
        }





        // Once armed, the maids welcome once after the 1000 delay counter fires, and then the flag
        // is cleared.
        if (beginWelcom && mWelcomDelayCount != null)
        {
            if (mWelcomDelayCount.IncCounter(delTime))
            {
                maidObjMan.AllMaidWelcom();
                this.beginWelcom = false;
                mWelcomDelayCount.Reset(false);
            }
        }

    }



    /// <summary>
    /// Records the house the host bid on and marks it active with state 1.
    /// </summary>
    public void SetOnBidHouseInfo(int worldid, int tid, int house_id)
    {
        if (this.onBid_houseinfo != null)
        {
            this.onBid_houseinfo.world_id = worldid;
            this.onBid_houseinfo.tid = tid;
            this.onBid_houseinfo.house_id = house_id;
            this.onBid_houseinfo.house_state = 1;
        }
    }
    /// <summary>
    /// Restores the placeholder values that mean no active bid.
    /// </summary>
    public void ClearOnBidHouseInfo()
    {
        if (this.onBid_houseinfo != null)
        {
            this.onBid_houseinfo.tid = -1;
            this.onBid_houseinfo.world_id = -1;
            this.onBid_houseinfo.house_id = -100;
            this.onBid_houseinfo.house_state = -1;
        }
    }

    /// <summary>
    /// Returns the stored object itself, so callers see later `Set` and `Clear` calls.
    /// </summary>
    public UEHomeLandMan.HostHouseInfo GetOnBidHouseInfo()
    {
        return this.onBid_houseinfo;
    }

    /// <summary>
    /// True only while a bid set through `SetOnBidHouseInfo` is active.
    /// </summary>
    public bool IsHostTryingToBiddingAnyHouse()
    {
        if (this.onBid_houseinfo != null)
        {
            if (this.onBid_houseinfo.house_state == 1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Copies the server's view of the host's own home field by field. A null message is ignored.
    /// </summary>
    public void SyncHostHomeInfo(UEGSS2CHostHomeInfoSync cmd)
    {
        if (cmd != null && hostHouseInfo != null)
        {
            hostHouseInfo.house_id = cmd.house_id;
            hostHouseInfo.world_id = cmd.world_id;
            hostHouseInfo.tid = cmd.tid;
            hostHouseInfo.time = cmd.time;
            hostHouseInfo.house_state = cmd.state;
            hostHouseInfo.livability = cmd.livability;
            hostHouseInfo.maintainstate = cmd.maintainstate;
            hostHouseInfo.house_tid = cmd.house_tid;

            hostHouseInfo.ishavemaid = cmd.ishavemaid;
            hostHouseInfo.is_have_gift = cmd.is_have_gift;
            hostHouseInfo.comfortLevel = cmd.comfortLevel;
        }
    }

    /// <summary>
    /// Returns the live object that `SyncHostHomeInfo` updates in place.
    /// </summary>
    public UEHomeLandMan.HostHouseInfo GetHostHomeInfo()
    {
        return hostHouseInfo;
    }

    /// <summary>
    /// A landmark tid of 0 means no home, so no gift is reported even if the flag is set.
    /// </summary>
    public bool IsHostHaveGift()
    {
        if (hostHouseInfo == null)
        {
            return false;
        }

        if (hostHouseInfo.tid == 0)
        {
            return false;
        }

        return hostHouseInfo.is_have_gift;
    }

    /// <summary>
    /// Indexes the comfort table by level. Example: level 2 with three entries returns entry 2,
    /// while level 3 or a negative level gives null.
    /// </summary>
    public HOME_COMFORT_CONFIG.ComfortConfig GetComfortInfo()
    {
        if (hostHouseInfo == null)
        {
            return null;
        }

        if (hostHouseInfo.tid == 0)
        {
            return null;
        }

        HOME_COMFORT_CONFIG xmlInfo = UEDataUtil.GetHomeComfortConfig();
        if (xmlInfo == null)
        {
            return null;
        }

        // Bounds are checked on both sides, so an unsynced or out-of-range level yields null
        // instead of throwing.
        if (hostHouseInfo.comfortLevel >= 0 && hostHouseInfo.comfortLevel < xmlInfo.mconfig.Length)
        {
            return xmlInfo.mconfig[hostHouseInfo.comfortLevel];
        }
        return null;
    }

    /// <summary>
    /// A nonzero landmark tid must also resolve to a `HOME_CONFIG`. A tid of another config class
    /// fails the `as` cast.
    /// </summary>
    public bool IsHostHaveLandMark()
    {
        if (hostHouseInfo == null)
        {
            return false;
        }

        if (hostHouseInfo.tid == 0)
        {
            return false;
        }

        DATA_TYPE type;
        var conf = UEGlobal.GetDataMan().GetData((uint)hostHouseInfo.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as HOME_CONFIG;
        if (conf != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the indoor config's home_type, with -100 as the value for no home, a zero tid or an
    /// unresolved config.
    /// </summary>
    public int GetHostInDoorType()
    {
        if (hostHouseInfo == null)
        {
            return -100;
        }

        if (hostHouseInfo.house_tid == 0)
        {
            return -100;
        }

        DATA_TYPE type;
        var conf = UEGlobal.GetDataMan().GetData((uint)hostHouseInfo.house_tid, ID_SPACE.ID_SPACE_CONFIG, out type) as INDOOR_CONFIG;
        if (conf != null)
        {
            return conf.home_type;
        }

        return -100;
    }

    /// <summary>
    /// Returns the indoor config of the host's house blueprint, or null when `house_tid` is 0 or
    /// does not resolve.
    /// </summary>
    public INDOOR_CONFIG GetHostInDoorTemplate()
    {
        if (hostHouseInfo == null)
        {
            return null;
        }

        if (hostHouseInfo.house_tid == 0)
        {
            return null;
        }

        DATA_TYPE type;
        var conf = UEGlobal.GetDataMan().GetData((uint)hostHouseInfo.house_tid, ID_SPACE.ID_SPACE_CONFIG, out type) as INDOOR_CONFIG;
        return conf;
    }

    /// <summary>
    /// Returns the landmark config, or null when `tid` is 0 or does not resolve to a `HOME_CONFIG`.
    /// </summary>
    public HOME_CONFIG GetHostLandMarkTemplate()
    {
        if (hostHouseInfo == null)
        {
            return null;
        }

        if (hostHouseInfo.tid == 0)
        {
            return null;
        }

        DATA_TYPE type;
        var conf = UEGlobal.GetDataMan().GetData((uint)hostHouseInfo.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as HOME_CONFIG;
        return conf;
    }

    /// <summary>
    /// Owning a home here means `house_tid` resolves to an indoor config.
    /// </summary>
    public bool IsHostHaveHome()
    {
        if (hostHouseInfo == null)
        {
            return false;
        }

        if (hostHouseInfo.house_tid == 0)
        {
            return false;
        }

        DATA_TYPE type;
        var conf = UEGlobal.GetDataMan().GetData((uint)hostHouseInfo.house_tid, ID_SPACE.ID_SPACE_CONFIG, out type) as INDOOR_CONFIG;
        if (conf != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Casts `house_state` straight to the enum. Values set by the server without a matching member
    /// pass through as raw numbers.
    /// </summary>
    public UEHostHomeState GetHostHomeState()
    {
        if (hostHouseInfo == null)
        {
            return UEHostHomeState.HOME_PLAYER_UNKNOW;
        }

        return (UEHostHomeState)hostHouseInfo.house_state;
    }

    //玩家是否有资格 竞拍该矿地
    public bool CanHostBidHouse(int landmarktype, bool isShowNotify = true)
    {
        // Checks run in this order: an existing bid (state 1), a frozen landmark (maintainstate
        // 1), an inactive landmark (2), then the house's landmark mask. With no indoor config the
        // player is told there is no home.
        if (hostHouseInfo == null)
        {
            return false;
        }
        var dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
        {
            return false;
        }
        DATA_TYPE type;
        var indoor_conf = dataMan.GetData((uint)hostHouseInfo.house_tid, ID_SPACE.ID_SPACE_CONFIG, out type) as INDOOR_CONFIG;
        var conf = dataMan.GetData((uint)hostHouseInfo.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as HOME_CONFIG;

        // This message is shown even when isShowNotify is false.
        if (hostHouseInfo.house_state == 1)    // 已经出价在其他矿脉，每个玩家只可以出价一块矿脉
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HOME_AUCTION_OVERLAY"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        else if (hostHouseInfo.maintainstate == 1)    // 矿脉冻结
        {
            if (isShowNotify)
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_LANDMARK_FREEZE"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        else if (hostHouseInfo.maintainstate == 2)  // 矿脉未激活
        {
            if (isShowNotify)
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_LANDMARK_NOACTIVE"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        else if (indoor_conf != null)
        {
            // Tests the landmark type's bit in the house mask. Example: type 3 gives 1 << 3 = 8,
            // and mask 10 (binary 1010) & 8 is nonzero, so bidding is allowed; mask 5 would
            // refuse.
            var mask = indoor_conf.landmark_mask;
            var target = 1 << landmarktype;

            if ((target & mask) != 0)
            {
                return true;
            }

            if (isShowNotify)
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_LANDMARK_NOTSUPPORT"), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            if (isShowNotify)
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_LANDMARK_NOHOME"), DlgTipMan.MessageType.ERROR, false);
        }
        return false;
    }

    /// <summary>
    /// Reduced check with no landmark type: it only rejects a frozen landmark or a missing home.
    /// </summary>
    public bool CanHostBidHouse(bool isShowNotify = true)
    {
        if (hostHouseInfo == null)
        {
            return false;
        }
        var dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
        {
            return false;
        }
        DATA_TYPE type;
        var indoor_conf = dataMan.GetData((uint)hostHouseInfo.house_tid, ID_SPACE.ID_SPACE_CONFIG, out type) as INDOOR_CONFIG;
        var conf = dataMan.GetData((uint)hostHouseInfo.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as HOME_CONFIG;

        if (hostHouseInfo.maintainstate == 1)    // 矿脉冻结
        {
            if (isShowNotify)
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_LANDMARK_FREEZE"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        else if (indoor_conf != null)
        {
            return true;
        }
        else
        {
            if (isShowNotify)
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_LANDMARK_NOHOME"), DlgTipMan.MessageType.ERROR, false);
        }
        return false;
    }


    /// <summary>
    /// A null message or list keeps the previous world ids. Otherwise the list is replaced in
    /// order.
    /// </summary>
    public void RefreshHomeOpenWorld(HomeOpenWorldListGet_Re cmd)
    {
        if (cmd == null)
        {
            return;
        }

        if (cmd.open_world_list == null)
        {
            return;
        }

        // Cleared in place, so references from `GetOpenHomeWorldList` see the new contents.
        openHomeWorldIds.Clear();
        for (int i = 0; i < cmd.open_world_list.Count; i++)
        { 
            openHomeWorldIds.Add((int)cmd.open_world_list[i]);
        }
        
    }

    /// <summary>
    /// Returns the internal list itself, not a copy.
    /// </summary>
    public List<int> GetOpenHomeWorldList()
    {
        return openHomeWorldIds;
    }


    //是否当前所处的游戏地区是大地图 (也包含预览大地图)
    public bool IsCurrentInHomeMap()
    {
        // Returns false without a current world; otherwise it checks that world's instance id.
        UEWorld currentWorld = UEGlobal.GetCurWorld();
        if (currentWorld != null)
        {
            return IsInHomeMap(UEGlobal.GetCurWorld().InstanceID);
        }
        return false;
    }

    //判断哪些属于家园地图
    public bool IsInHomeMap(int instID)
    {
        // The configured ids are copied into a fresh list on each call before the `Contains` test.
        // A missing config means no map matches.
        List<int> instIDs = new List<int>();

        UEClientSpecialConf clientSpecialConf = UEGlobal.GetClientSpecialConf();
        if (clientSpecialConf != null && clientSpecialConf.homeLandInstanceIds != null)
        {
            instIDs.AddRange(clientSpecialConf.homeLandInstanceIds);
        }

        if (instIDs.Contains(instID))
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 拿到家园当前的宜居等级, 并通过对比宜居值获取对应的宜居配置
    /// </summary>
    /// <param name="livableInfo"></param>
    /// <returns></returns>
    public int GetLivabilityLv(ref HOME_LIVABLE_LEVEL_CONFIG.livable_info livableInfo)
    {
        // Finds the level from the landmark's livable config: the first threshold above the
        // livability gives the level, and `livableInfo` gets the entry below it. Example:
        // thresholds 0, 100 and 300 with livability 150 return 2 and entry 1; livability 400
        // returns 3 and entry 2.
        DATA_TYPE type;
        var bid_conf = UEGlobal.GetDataMan().GetData((uint)hostHouseInfo.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as HOME_CONFIG;
        if (bid_conf != null)
        {
            var living_conf = UEGlobal.GetDataMan().GetData(bid_conf.livable_level_config, ID_SPACE.ID_SPACE_CONFIG, out type) as HOME_LIVABLE_LEVEL_CONFIG;
            if (living_conf != null && living_conf.need_charge != null && living_conf.need_charge.Length > 0)
            {
                // `ret` stays -1 when no threshold exceeds the livability. `maxState` remembers
                // the last passed threshold with a positive point value.
                int ret = -1;
                int maxState = -1;
                int minState = 0;
                // Thresholds are read in array order, so they are treated as ascending.
                for (int i = 0; i < living_conf.need_charge.Length; i++)
                {
                    if (hostHouseInfo.livability < living_conf.need_charge[i].livable_point)
                    {
                        ret = i;
                        if (i > 0)
                        {
                            minState = i - 1;
                        }
                        livableInfo = living_conf.need_charge[minState];
                        break;
                    }
                    else
                    {
                        if (living_conf.need_charge[i].livable_point > 0)
                        {
                            maxState = i;
                        }
                    }
                }

                // Livability above every threshold gives one past the last positive one. If all
                // passed thresholds are zero or below, -1 is returned and `livableInfo` is left
                // unchanged.
                if (ret == -1 && maxState != -1)
                {
                    ret = maxState + 1;
                    livableInfo = living_conf.need_charge[maxState];
                }

                return ret;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns 0 when no host home info exists.
    /// </summary>
    public float GetHostHomeLivable()
    {
        if (GetHostHomeInfo() != null)
        {
            return GetHostHomeInfo().livability;
        }
        return 0;
    }


    /// <summary>
    /// Static message-box callback; on OK it follows the home welfare link.
    /// </summary>
    public static void GoToHomeCashWelfarePage(DlgMsgBox.MB_BUTTON btn, object uiDataDungeon = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEGlobal.GetLinkOperateMan().LinkOperate(UELinkOperateMan.LinkID.HomeWelfare);
        }
    }

    //预加载家园tiggle交互表现
    public void SetHomeActionAnimation(bool preload)
    {
        // Preloading happens only inside a home instance, while releasing runs wherever it is
        // called.
        BelraVex.UEDLCMan manager = BelraVex.BelraVexRoot.ResMgr.DLCMan;
        if (manager != null && manager.Pretreatment != null)
        {
            //预加载
            if (preload)
            {
                if (IsInHomeInstance())
                {
                    manager.Pretreatment.PreLoadJiaYuanAnim();
                }
            }
            //释放
            else
            {
                manager.Pretreatment.ReleaseJiaYuanAnim();
            }
        }
    }

    /// <summary>
    /// Gathers, keyed by MID, every matter that is a mine whose config has home_type 1. Non-mines
    /// and null entries are skipped.
    /// </summary>
    public Dictionary<long, UEMatter> GetHomeGiftMatters()
    {
        Dictionary<long, UEMatter> matters = new Dictionary<long, UEMatter>();
        UEMatterMan matterMan = UEGlobal.GetMatterMan();
        if (matterMan != null)
        {
            Dictionary<long, UEMatter> allMatters = matterMan.GetMatterDict();
            if (allMatters != null)
            {
                foreach (var item in allMatters)
                {
                    UEMatter matter = item.Value;
                    if (matter == null)
                    {
                        continue;
                    }

                    if (matter.IsMine() == false)
                    {
                        continue;
                    }

                    UEMatterMine mine = matter as UEMatterMine;
                    if (mine != null && mine.MineConf.home_type == 1)
                    {
                        matters.Add(mine.MID, mine);
                    }
                }
            }
        }
        return matters;
    }

    /// <summary>
    /// Re-filters the gift set and snaps each gift to the home floor height.
    /// </summary>
    public void ResetAllHomeGiftHigh()
    {
        Dictionary<long, UEMatter> matters = GetHomeGiftMatters();
        if (matters != null)
        {
            foreach (var item in matters)
            {
                UEMatter matter = item.Value;
                if (matter == null)
                {
                    continue;
                }

                if (matter.IsMine() == false)
                {
                    continue;
                }

                UEMatterMine mine = matter as UEMatterMine;
                if (mine != null && mine.MineConf.home_type == 1)
                {
                    ResetHomeGiftHigh(mine);
                }
            }
        }
    }

    /// <summary>
    /// Keeps x and z and replaces only the height with the cell manager's height at that position.
    /// </summary>
    public void ResetHomeGiftHigh(UEMatterMine mine)
    {
        if (mine != null && mine.MineConf != null && mine.MineConf.home_type == 1)
        {
            UEHomeCellMan homeCellMgr = UEGlobal.GetHomeCellMan();
            if (homeCellMgr != null)
            {
                float hight = homeCellMgr.GetHomeGiftHighByPos(mine.GetPos());
                Vector3 pos = new Vector3(mine.GetPos().x, hight, mine.GetPos().z);
                mine.SetPos(pos);
            }
        }
    }

    /// <summary>
    /// Picks the host or guest gift array of the high, middle or low bag. Unknown types or a
    /// missing visit config give null.
    /// </summary>
    public HOME_VISIT_CONFIG.GiftBag.Gift[] GetHomeGiftBagByType(HOME_VISIT_CONFIG.GIFT_BAG_TYPE type, bool isHost)
    {
        HOME_VISIT_CONFIG visitConfig = UEDataUtil.GetHomeVistConfig();
        if (visitConfig != null)
        {
            switch (type)
            {
                case HOME_VISIT_CONFIG.GIFT_BAG_TYPE.High:
                    if (isHost)
                    {
                        return visitConfig.high_giftbag.host_gifts;
                    }
                    else
                    {
                        return visitConfig.high_giftbag.guest_gifts;
                    }
                case HOME_VISIT_CONFIG.GIFT_BAG_TYPE.Middle:
                    if (isHost)
                    {
                        return visitConfig.middle_giftbag.host_gifts;
                    }
                    else
                    {
                        return visitConfig.middle_giftbag.guest_gifts;
                    }
                case HOME_VISIT_CONFIG.GIFT_BAG_TYPE.Low:
                    if (isHost)
                    {
                        return visitConfig.low_giftbag.host_gifts;
                    }
                    else
                    {
                        return visitConfig.low_giftbag.guest_gifts;
                    }
            }
        }
        return null;
    }

    /// <summary>
    /// Lists only gift tids with a positive tid and count; the result is empty when no array is
    /// found.
    /// </summary>
    public List<uint> GetHomeGiftBagItemByType(HOME_VISIT_CONFIG.GIFT_BAG_TYPE type, bool isHost)
    {
        List<uint> lst = new List<uint>();
        HOME_VISIT_CONFIG.GiftBag.Gift[] gifts = GetHomeGiftBagByType(type, isHost);
        if (gifts != null)
        {
            for (int i = 0; i < gifts.Length; i++)
            {
                if (gifts[i] != null && gifts[i].tid > 0 && gifts[i].count > 0)
                {
                    lst.Add(gifts[i].tid);
                }
            }
        }
        return lst;
    }

    //家园每个元素
    public class Furniture_Info
    {
        /// <summary>
        /// `index` identifies the piece; `statu` 1 means placed and other values mean stored, as
        /// the lookup helpers read them.
        /// </summary>
        public int index;
        public int dir;
        public int cellX;
        public int cellZ;
        public int statu;       //状态
        public int tid;
        public int previewId;    //预览家具id
        public bool isRefined;                  //是否被精炼
        public REFINE_ADDON_CONFIG refineConfig;   //精炼数据
        public short addOnTid;
        public float ratio;

        /// <summary>
        /// Copies the common fields; a null message changes nothing.
        /// </summary>
        public void SetDataFromCmd(UEGSS2CSyncFurnitureInfo.Furniture_Info_GS gsInfo)
        {
            if (gsInfo != null)
            {
                index = gsInfo.index;
                dir = gsInfo.dir;
                cellX = gsInfo.cellX;
                cellZ = gsInfo.cellZ;
                statu = gsInfo.statu;
                tid = gsInfo.tid;

                // `previewId` is updated only when the message carries preview info, and otherwise
                // keeps its previous value.
                UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo realInfo = gsInfo as UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo;
                if (realInfo != null)
                {
                    previewId = realInfo.previewId;
                }


            }
        }
    }

    /// <summary>
    /// Sale state values used elsewhere; nothing in this class reads them.
    /// </summary>
    public enum HomeSellingState
    {
        AUTION = 0,
        SELLING = 1,
        HAS_OWNER = 2,
        CLOSE = 3,
    }

    /// <summary>
    /// Plain data holder; the getters treat a `tid` of 0 as no landmark and a `house_tid` of 0 as
    /// no home.
    /// </summary>
    public class HostHouseInfo
    {
        public int world_id;
        public int house_id;
        public int tid;

        public int house_state;         //0-? 1-参与竞拍 2-已获得 3-失去


        public int time;            // 拍卖结束时间 单位分
        public float livability;    // 矿地的居住指数 [宜居度]
        public int maintainstate;   //矿脉货币冻结状态

        public int house_tid;      //矿地蓝图ID
        public bool ishavemaid;      //是否拥有女仆

        public bool is_have_gift;      //是否存在礼包
        public int comfortLevel;      //舒适度等级
    }
}
