/*
 * Simulates a skill-spawned sub-object on the client. Init copies a server spawn record, loads the
 * config entry for the tid, places and orients the object, and then either loads a model or
 * latches onto the owner's selected target. Each Tick measures wall-clock time since the previous
 * call and uses it to advance the linear or orbital motion in TickMove, the buff counters, the
 * weapon scale easing and the owner/target following. SetDead sets bit 0 of States and arms a
 * disappear counter, and ShouldDisappear reports when that counter is full. SetBuff diffs each
 * server buff list against the local one, so a buff's attack effect is started once and removed
 * when the buff goes away.
 */
using System;
using UnityEngine;
using UEngine;
using System.Collections.Generic;

public class UESubObj : UEObject
{
	/// <summary>
	/// These are the values that ShouldControledByClient compares against
	/// DataConfig.disappear_node. TickMove compares against the raw numbers 1 and 2 instead.
	/// </summary>
	public enum DISAPPEAR_NODE : int
	{
		SDN_NONE = 0,
		SDN_ARRIVE_DEST = 1,
		SDN_ARRIVE_RET_POS = 2,
		SDN_AFTER_COLLIDE = 3,
		SDN_AFTER_REMOTE_TRIGGER = 4
	}

	/// <summary>
	/// HandleMoveEnd casts DataConfig.behavier_when_stop to this type to choose what happens after
	/// a forward flight ends.
	/// </summary>
	public enum COMEBACK_TYPE : int
	{
		STAY = 0,
		TO_OWNER = 1,
		REFRESH_TARGET = 2
	}

	public long									SID { get; set; }                 // 子物体sid
	public uint									TID { get; set; }                 // 子物体tid
	public UESubObjMan							SubObjMan { get; private set; }   // 子物体管理器
	public UESubObjFSM							SubObjFSM { get; set; }           // 状态机
	public SUBOBJ_INFO						    ObjInfo { get; set; }             // 子物体主信息
	public SUBOBJ_CONFIG                        DataConfig { get; set; }          // 子物体配置信息
	/// <summary>
	/// Bit 0 is the dead flag. SetDead sets and clears it, and IsDead reads it; no other bit is
	/// touched here.
	/// </summary>
	public System.UInt64						States { get; set; }              // 状态 
	public UInt16								MoveFlags { get; set; }          // 动作

	/// <summary>
	/// This is a struct held by value. ParseMoveParam rebuilds it, and TickMove and HandleMoveEnd
	/// change its fields in place.
	/// </summary>
	private MOVE_PARAM							_moveParam;                       // 移动相关参数
	private bool								_moveByServer;                    // 是否服务器控制移动
	/// <summary>
	/// Init sets this to the owner's selected target for imitate types 2 and 3. While it is zero,
	/// SyncPosDirWithOwnerAndTarget does nothing.
	/// </summary>
	private System.Int64						_idFakeTarget;                    // 为了方便计算的目标(模拟的sid)

	private bool								_isMoving;                        // 是否在运动

	private float								_weaponDestScale;                 // 武器的大小
	private float								_weaponCurScale;                  // 武器的大小
	/// <summary>
	/// When this counter is set and fills during Tick, the scale goes back to 1 and the field is
	/// cleared, so the reset happens once.
	/// </summary>
	private UECounter							_scaleCnt;                        
	
	private BelraVex.UEActorEntity				mModelEntity;
	/// <summary>
	/// Its counter stays at zero until SetDead pushes it to 1; Tick only advances it after that.
	/// The 5000 period is replaced in SetDead.
	/// </summary>
	private UECounter							_cntDisappear;
	
	/// <summary>
	/// The counter starts paused. While it runs, TickMove freezes all motion; when it fills, it
	/// pauses again and HandleMoveEnd runs.
	/// </summary>
	private UECounter							_delayCnt;	                      // 到达一个点时stop的时长，暂定是升级后以后的必杀技可用
	/// <summary>
	/// This flag ensures the arrival delay is armed only on the first arrival at the target.
	/// </summary>
	private bool								_isFirstArrived;
	
	private ObjectMoveCD						mMoveCD;                          // 没有苹果时用的策划算法
	private float								offsetY;
	protected List<BuffInfo>                     mBuffInfo;
	
	protected float                              startTime;	
	protected float                              curTime;
    

	public UESubObj(UESubObjMan manager)
	{
		ClassID				= OBJECT_CLASS.OCID_SUBOBJ;
		SubObjMan			= manager;
		
		_cntDisappear		= new UECounter();
		_cntDisappear.period= 5000U;
		mMoveCD				= new ObjectMoveCD();
		mBuffInfo			= new List<BuffInfo>();

		_delayCnt			= new UECounter();
		_delayCnt.pause		= true;

		_isFirstArrived		= false;
	}

    /// <summary>
    /// Returns false only when the tid has no config. When the object is hidden, Init returns true
    /// early without loading config or calling StartMove, so _isMoving stays false and TickMove
    /// never moves it.
    /// </summary>
    public bool Init(InfoSubObj info, float startTime)
    {
        // A new info object is created on every call, so values from a previous spawn cannot carry
        // over.
        ObjInfo = null;
        ObjInfo = new SUBOBJ_INFO();
        SID	    = info.sid;
	    TID		= info.tid;
	    
	    this.startTime  = startTime;
	    curTime         = this.startTime;

        ObjInfo.livedTime	= 0.0f;
	    ObjInfo.ownerID		= info.owner_id;
	    ObjInfo.targetID	= info.target_id;
	    
	    // The selected target is what moveType 2 homes in on in TickMove. HandleMoveEnd can change
	    // it later.
	    SetSelTarget(ObjInfo.targetID);
	    
	    // 如果隐藏主角或周围玩家在移动子物体则不显示
	    UEObject owner_obj  = GetOwnerObj();
	    if(owner_obj != null)
	    {
		    if ( owner_obj.IsElsePlayer() || owner_obj.IsNPC())
		    {
			    if (!owner_obj.Visible)
			    {
				    Visible = false;
				    return true;
			    }
		    }
		    
		    // On low-end devices, other players' sub-objects are hidden when the map holds more
		    // players than the limit. The default limit is 10 and the system settings can override
		    // it; with the default, 11 players means the object is hidden. A missing player
		    // manager or map hides it too.
		    if (UEGlobal.IsLowLevelDevice() && owner_obj.IsElsePlayer())
		    {
		        UEPlayerMan manplayer = UEGlobal.GetPlayerMan();
				
				int maxShowSubObjPlayerNum 		= 10;
				UESystemSettingConfig xmlCfg	= UEXmlConfigMan.GetInstance().GetConfig<UESystemSettingConfig>(UEXmlConfigMan.ConfigType.SystemSetting);
				if (xmlCfg != null)
				{
					maxShowSubObjPlayerNum		= xmlCfg.mLowLevelSetting.maxShowSubObjPlayerNum;
				}
				
		        if (manplayer == null || manplayer.GetMapPlayer() == null ||
			        manplayer.GetMapPlayer().Count > maxShowSubObjPlayerNum)
			    {
				    Visible = false;
				    return true;
			    }
		    }
	    }

	    //***** 首先是初始化位置方向等参数 *****

	    ObjInfo.initSpeed			            = info.speed;
	    ObjInfo.linearCurSpeed		            = ObjInfo.initSpeed;
	    ObjInfo.tidWeapon			            = info.weapon_tid;
	    ObjInfo.midWeapon			            = info.weapon_mid;
	    ObjInfo.weaponReinforceLvl	            = info.reinforce_level;
	    ObjInfo.circleInitAngleSpeed	        = info.angle_speed;
	    ObjInfo.circleCurAngleSpeed		        = info.angle_speed;
	    
	    
	    // 保持物体名称和sid一致
	    ObjTransform.name			            = "subobj_" + TID  + "_" + SID;
	    
	    //**** 加载物体配置 *******
	    if(!InitSubObjEssence(TID))
	    {
	        return false;
	    }
	    
	    ObjInfo.equalVelPlayTime	= 0.0f;
	    ObjInfo.linearMoveDist		= info.cur_move_distance;
	    // If a resumed object has already travelled past the stop distance, it starts out homing.
	    // For example, maxLength 10 with cur_move_distance 12 gives moveType 2.
	    if(DataConfig.move_type == 1 && _moveParam.linear.maxLength > 0.0f && ObjInfo.linearMoveDist >= _moveParam.linear.maxLength)
	    {
		    _moveParam.moveType		= 2;
	    }
	    
	    // This resumes an arrival delay already in progress. The counter continues from the
	    // reported elapsed time. If the elapsed time has already reached back_delay, the counter
	    // stays paused and only the arrived flag is set.
	    if(DataConfig.back_delay > 0.0f && info.cur_delay_time > 0.0f)
	    {
	    	_isFirstArrived	= true;
	        if(info.cur_delay_time < DataConfig.back_delay)
			{
				_delayCnt.pause		= false;
				_delayCnt.period	= (uint)DataConfig.back_delay;
				_delayCnt.counter	= (uint)info.cur_delay_time;
			}
		}

	    ObjInfo.circleMoveAngle		= 0.0f;
	    // 计算从初速度到预设速度需要的时间
	    if (_moveParam.valid && _moveParam.moveType == 1 && _moveParam.linear.accH != 0.0f)
	    {
		    if (_moveParam.linear.accH > 0.0f)
		    {
			    if (ObjInfo.initSpeed < _moveParam.linear.maxSpeed)
			    {
				    ObjInfo.equalVelPlayTime	= (_moveParam.linear.maxSpeed - ObjInfo.initSpeed) / _moveParam.linear.accH;
			    }
		    }
		    else
		    {
			    if (ObjInfo.initSpeed > _moveParam.linear.minSpeed)
			    {
				    ObjInfo.equalVelPlayTime= (_moveParam.linear.minSpeed - ObjInfo.initSpeed) / _moveParam.linear.accH;
			    }
		    }
	    }
	    
	    // ParseMoveParam always sets nearGround, so the height offset is kept for every loaded
	    // config.
	    if (IsNearGround())
	    {
		    offsetY = info.height;
	    }
	    SetServerPos(info.pos);
	    
	    // 匀速 直线匀速 直线有加速度 反向直线匀速
	    // 圆周
	    SetPos(info.pos);
	    ObjInfo.linearCurPos		            = info.pos;

	    // When bit 1 is set, the spawn gives an orbit center. Radius and yaw come from the
	    // horizontal offset of pos from center. linearCurPos becomes the center, so the linear
	    // motion in TickMove drags the orbit along with it.
	    if ((info.extend_mask & 2) != 0)	// 圆周运动中心点
	    {
		    Vector3 center		= info.center;
		    if (IsNearGround())
		    {
			    center.y		= UECollision.VertRayTraceEnvHeight(center) + offsetY;
		    }
		    ObjInfo.circleCenter= center;
		    ObjInfo.linearCurPos= center;
		    
		    Vector3 centerToPos	= info.pos - info.center;
		    centerToPos.y		= 0.0f;
		    ObjInfo.circleInitRadius	= BelraVex.UEMathUtil.MagnitudeH(centerToPos);
		    ObjInfo.circleInitYaw		= UEUtility.Vector3ToYaw(centerToPos);
		    
		    // This keeps the horizontal spot given by info.pos but snaps its height to the ground
		    // plus offsetY.
		    Vector3 pos			= center + ObjInfo.circleInitRadius * UEUtility.YawToVector(ObjInfo.circleInitYaw);
		    if (IsNearGround())
		    {
			    pos.y			= UECollision.VertRayTraceEnvHeight(pos) + offsetY;
		    }
		    SetServerPos(pos);
		    SetPos(pos);
	    }
	    else
	    {
		    ObjInfo.circleCenter= ObjInfo.linearCurPos;
	    }

	    // 方向
	    Vector3 direction		            = BelraVex.UEMathUtil.DecompressDirH(info.dir);
	    ObjInfo.dir 			            = direction;
	    SetDir(ObjInfo.dir, Vector3.up);
	    
	    CalculateDist();
	    
	    // Types 0 and 1 load a model asynchronously and finish in OnModelLoaded. The model is kept
	    // for its own life when owned by a player, and for the scene's life otherwise. Types 2 and
	    // 3 load no model; they record the owner's target for SyncPosDirWithOwnerAndTarget.
	    switch ( DataConfig.imitate_type )
		{
			case 0:
			case 1:
			{
				mModelEntity		= BelraVex.BelraVexRoot.Scene.AddActor("Model&NPC&monster&TouMingGuai&ZiWuTi.mod");
	
				mModelEntity.LoadType	= BelraVex.UEENTITY_LOAD_TYPE.NO_WAITING;
				if ( UENetDef.IsPlayerID(ObjInfo.ownerID) )
				{
					mModelEntity.StayType	= BelraVex.ASSET_STAY_TYPE.USE_LIFE;
				}
				else
				{
					mModelEntity.StayType	= BelraVex.ASSET_STAY_TYPE.SCENE_LIEF;
				}
				mModelEntity.OnLoadResource = OnModelLoaded;
				mModelEntity.Load();
				break;
			}
			case 2:
			case 3:
			{
				if ( ObjInfo.ownerID == 0 )
				{
					BelraVex.UELogMan.LogError("sub obj owner id is missing!");
					break;
				}
				    
				UEObject ownerObj = GetWorld().GetObject(ObjInfo.ownerID);
				if ( ownerObj != null )
				{
					_idFakeTarget	= ownerObj.GetSelTarget();
					if ( ownerObj.IsPlayer() )
					{
						UEPlayer player	= ownerObj as UEPlayer;
						UEngine.UEObjectDef.OBJECT_DIYPARAM diyParam	= player.EntityDiyParam;
						UEPlayerMan pMan= GetWorld().GetPlayerMan();
	
					}
				}
				break;
			}
	 	}
		

	    // This comes last so TickMove only runs after every motion field has been set.
	    StartMove();

	    return true;
    }

	/// <summary>
	/// This is the load callback. It parents the model under this object's transform and renames
	/// the GameObject. If the object is not yet dead, it plays the configured initial action, which
	/// is the same for both model types.
	/// </summary>
	protected void OnModelLoaded(BelraVex.UEEntityMessageParam param)
	{
		if (DataConfig == null)
		{
			return;
		}

		mModelEntity.Parent			= ObjTransform;
		ObjTransform.gameObject.name= "SUBOBJECT_" + TID + "_" + SID;

        if ( !IsDead() )
        {
            switch( DataConfig.imitate_type )
            {
                case 0:
                    PlaySkillAction(DataConfig.initActName);
                    break;
                case 1:
                    PlaySkillAction(DataConfig.initActName);
                    break;
            }
        }
	}
	
	/// <summary>
	/// The deltime argument only drives the disappear counter. Everything else uses wall-clock time
	/// since the last Tick. For example, curTime 10.00 and now 10.05 give 50 ms. livedTime is in
	/// seconds since startTime, and TickMove uses it to compute speed, radius and angle directly.
	/// </summary>
	public override void Tick(UInt32 deltime){
		UInt32 realDeltaTime	= (UInt32)((Time.realtimeSinceStartup - curTime) * 1000.0f);
		curTime					= Time.realtimeSinceStartup;
		ObjInfo.livedTime       = curTime - startTime;
		
		base.Tick(realDeltaTime);
		
		CalculateDist();
		
		// 执行模型的tick
		TickMove(realDeltaTime);
		
		TickBuff(realDeltaTime);
		
		// A counter of zero means SetDead has not armed it yet.
		if (_cntDisappear.counter > 0)
		{
			_cntDisappear.IncCounter(deltime);
		}
		
		// Scale eases toward its target. If the remaining gap is smaller than 5*dt, it snaps;
		// otherwise it closes 3*dt of the gap. For example, dt 0.05 and a gap of 1 give a step of
		// 0.15.
		if (_weaponCurScale != _weaponDestScale)
		{
			float scaleSpeed	= 5.0f;
			float scaleSpeed2	= 3.0f;
			float delta			= realDeltaTime * 0.001f;
			float deltaScale	= scaleSpeed * delta;
			float diffScale		= _weaponDestScale - _weaponCurScale;
			if (Mathf.Abs(diffScale) < deltaScale)
			{
				_weaponCurScale	= _weaponDestScale;
			}
			else
			{
				_weaponCurScale	+= diffScale * delta * scaleSpeed2;
			}
			
			SetDestObjScale(_weaponCurScale);
		}
		
		if(_scaleCnt != null && _scaleCnt.IncCounter(realDeltaTime))
		{
			SetDestObjScale(1.0f);
			_scaleCnt		= null;
		}
		
		SyncPosDirWithOwnerAndTarget(realDeltaTime);
    }
    
    // 暂定需要跟随的物体都是无环境物体
    bool SyncPosDirWithOwnerAndTarget(UInt32 dwDeltaTime)
    {
	    if ( DataConfig == null )
	    {
		    return false;
	    }
	    switch ( DataConfig.imitate_type )
	    {
		    case 2:
		    case 3:
		    {
				if ( _idFakeTarget == 0 )
				{
					return false;
				}
			    UEWorld Scene    = GetWorld();
			    if (Scene == null)
			    {
			        return false;
			    }
			    
			    UEObject ownerObj	= Scene.GetObject(ObjInfo.ownerID);
			    if (ownerObj == null)
			    {
			        return false;
			    }
				UEObject targObj2	= Scene.GetObject(_idFakeTarget);
				if ( targObj2 == null )
				{
					return false;
				}
				Vector3 destObjPos2		= targObj2.GetPos();
				if ( DataConfig.imitate_type == 2 )
				{
					Vector3 dir			= destObjPos2 - GetPos();
					dir.y				= 0.0f;
					
					float distH			= dir.magnitude;
					
					if (dir != Vector3.zero)
					{
						SetDir(dir, Vector3.up);
					}
				}
				else if( DataConfig.imitate_type == 3 )
				{
					Vector3 ownerPos		= ownerObj.GetPos();
					float fownerGndHeight	= Scene.GetGroundHeight(ownerPos);
					if ( fownerGndHeight < 0.0f)
					{
						fownerGndHeight	= 0.0f;
					}
					float heightDiff			= ownerPos.y - fownerGndHeight;
					
					Vector3 dest2Owner		= destObjPos2 - ownerPos;
					dest2Owner.y			= 0.0f;
					float dis2h				= dest2Owner.magnitude;
					
					if(dest2Owner != Vector3.zero)
					{
						SetDir(-dest2Owner, Vector3.up);
					}
					
					
					// The offset is one unit along the owner-to-target direction, just beyond the
					// target.
					Vector3 newPos			= destObjPos2 + dest2Owner.normalized ;
					float fNewObjGndHeight	= Scene.GetGroundHeight(newPos);
					if ( fNewObjGndHeight < 0.0f)
					{
						fNewObjGndHeight	= 0.0f;
					}
					newPos.y				= fNewObjGndHeight + heightDiff;
					SetPos(newPos);
				}
				return true;
			}

		    default:
			    return false;
	    }
    }

	
	/**
   * @brief 反推空间场物体
   * note: 暂时只考虑朝向目标方向
   * @param realDeltaTime 本次增加的时间，单位为ms
   * @return *
   */
	bool TickMove(UInt32 realDeltaTime)
	{
		if (_isMoving && _moveParam.valid)
		{
			if ( !_delayCnt.pause )
			{
				// 如果超过配置时间玩家依然没有操作则移除物体 资源释放逻辑在world里
				if ( _delayCnt.IncCounter(realDeltaTime) )
				{
					_delayCnt.pause	= true;
					HandleMoveEnd();
				}
				return true;
			}
		    Vector3 curPos		= GetPos();
		    float livedTime     = ObjInfo.livedTime;
		    float delta			= (float)realDeltaTime * 0.001f;

		    bool isLinear		= false;
		    bool isCircle		= false;
		    switch (_moveParam.moveType)
		    {
			    case 0:		// 不动
			        isCircle	= true;
			        break;
			    case 1:	// 前方直线运动 -- 前方直线运动(加速度) --- 后方直线运动
			        isLinear	= true;
			        isCircle	= true;
			        break;
			    case 2:	//  子物体 如果是归宿物体 子物体会高速飞行至父物体位置方圆3米内 否则会缓速飞行
			        isLinear	= true;
			        isCircle	= true;
			        break;
			    default:
			        break;
		    }
		    
		    if (isLinear)
		    {
				if (!_moveParam.linear.isStop)
				{
					float deltaIterDist				= 0.0f;
					if (_moveParam.linear.accH != 0.0f)
					{
						// 参考当前横向速度大小
						if (livedTime > ObjInfo.equalVelPlayTime)
						{
							if (_moveParam.linear.accH > 0.0f)
							{
								if (ObjInfo.linearCurSpeed != _moveParam.linear.maxSpeed)
								{
									ObjInfo.linearCurSpeed	= _moveParam.linear.maxSpeed;
								}
							}
							else{
								if( ObjInfo.linearCurSpeed != _moveParam.linear.minSpeed)
								{
									ObjInfo.linearCurSpeed	= _moveParam.linear.minSpeed;
								}
							}
						}
						else
						{
							
							ObjInfo.linearCurSpeed			= ObjInfo.initSpeed + _moveParam.linear.accH * livedTime;
							
							if ( ObjInfo.linearCurSpeed < _moveParam.linear.minSpeed )
							{
								ObjInfo.linearCurSpeed				= _moveParam.linear.minSpeed;
							}
							if ( ObjInfo.linearCurSpeed > _moveParam.linear.maxSpeed )
							{
								ObjInfo.linearCurSpeed				= _moveParam.linear.maxSpeed;
							}
						}
					}
					// linearMoveDist is the total distance travelled, and it is checked against
					// the stop distance below.
					deltaIterDist	= ObjInfo.linearCurSpeed * delta;
		
					ObjInfo.linearMoveDist			+= deltaIterDist;
					
					if (_moveParam.moveType == 1)
					{
						ObjInfo.linearCurPos	    += ObjInfo.dir * deltaIterDist;
					}
					else if (_moveParam.moveType == 2)
					{
						// 目标物体可能被处理了
						UEObject owenrObj    = UEGlobal.GetObject(GetSelTarget());
						if (owenrObj != null)
						{
							// 如果本主是玩家自己 , 计算到达时间时应过滤预处理的移动时间
							Vector3 ownerPos  = owenrObj.IsHostPlayer() ? owenrObj.GetPos() : owenrObj.GetServerPos();
							
							Vector3 dir     = ownerPos - ObjInfo.linearCurPos;
							dir.y           = 0;
							ObjInfo.linearCurPos += dir.normalized * deltaIterDist;
							
							float fTmpRadius = BelraVex.UEMathUtil.MagnitudeH(ObjInfo.linearCurPos - owenrObj.GetPos());
							// Arrival means being within the target's TouchRadius horizontally, or
							// a step long enough to reach or pass it.
							if (fTmpRadius < owenrObj.TouchRadius || deltaIterDist >= fTmpRadius)
							{
							    // With move_type 2, the first arrival arms the back_delay once,
							    // and disappear_node 1 kills the object. With move_type 1, it dies
							    // on arrival only when disappear_node is 2.
							    switch(DataConfig.move_type)
							    {
							        case 2 :
							        {
		
								        // _isMoving is cleared before each SetDead in this method,
								        // so SetDead takes its disappear path rather than
								        // deferring.
								        if(!_isFirstArrived)
								        {
											if(DataConfig.back_delay > 0.0)
											{
										        _delayCnt.pause		= false;
										        _delayCnt.period	= (uint)DataConfig.back_delay;
										        _delayCnt.Reset(false);
											}
								        	_isFirstArrived	= true;
							        	}
										// disable atttack boby and others
										if ( DataConfig.disappear_node == 1 )
										{
											_isMoving			= false;
											SetDead(true);
										}
							        }
							        break;
							        
							        case 1 :
							        {
										if ( DataConfig.disappear_node == 2 && _moveParam.moveType == 2)
										{
											_isMoving			= false;
											SetDead(true);
										}
							        }
							        break;
							    }
							}
						}
						else
						{
							// 自己多发了包找不到主人
							_isMoving			= false;
							SetDead(true);
							return true;
						}
					}
					
					// Once a forward flight passes the stop distance, a configured back_delay
					// defers HandleMoveEnd until _delayCnt fills. Without one, HandleMoveEnd runs
					// now. STAY then sets isStop, which skips the linear step from then on.
					if (_moveParam.moveType == 1
						&& _moveParam.linear.maxLength > 0.0f
						&& ObjInfo.linearMoveDist > _moveParam.linear.maxLength)
					{
						if ( DataConfig.back_delay > 0.0f )
						{
					        _delayCnt.pause		= false;
					        _delayCnt.period	= (uint)DataConfig.back_delay;
					        _delayCnt.Reset(false);
						}
						else
						{
							HandleMoveEnd();
						}
					}
				}
				
				if (IsNearGround())
				{
					ObjInfo.linearCurPos.y	= UECollision.VertRayTraceEnvHeight(ObjInfo.linearCurPos) + offsetY;
				}
			}
			
			if (isCircle)
			{
			    // 到达stop_dist时 刷新圆心点
				ObjInfo.circleCenter                = ObjInfo.linearCurPos;
				// The radius grows linearly with livedTime and is then clamped. For example, init
				// 1, speed 0.5 and t=4 s give 3, which a max of 2.5 clamps to 2.5.
				// circleInitRadius is only nonzero when the spawn gave a center.
				float circleRadius					= ObjInfo.circleInitRadius + _moveParam.circle.radiusChgSpeed * livedTime;
				// The radius is kept within the configured min and max.
				circleRadius						= Mathf.Clamp(circleRadius, _moveParam.circle.minRadius, _moveParam.circle.maxRadius);
				

				// The angle is recomputed from livedTime each tick instead of being accumulated.
				// The clockwise setting adds it to the starting yaw; otherwise it is subtracted.
				ObjInfo.circleMoveAngle				= ObjInfo.circleCurAngleSpeed * livedTime;
				float radiansPos;
				if (_moveParam.circle.clockwise)
				{
					radiansPos						= ObjInfo.circleInitYaw + ObjInfo.circleMoveAngle;
					
				}
				else
				{
					radiansPos						= ObjInfo.circleInitYaw - ObjInfo.circleMoveAngle;
				}
				UEUtility.ClampYaw(ref radiansPos);
				
				Vector3 posDir  = UEUtility.YawToVector(radiansPos);
				curPos			= ObjInfo.circleCenter + circleRadius * posDir;
				if (IsNearGround())
				{
					curPos.y			= UECollision.VertRayTraceEnvHeight(curPos) + offsetY;
				}
			}
			
			// The client position and the server position are both set to the same simulated
			// point.
			SetPos(curPos);
			SetServerPos(curPos);
		}
		
		return true;
	}
	
	/// <summary>
	/// stop过后的行为处理
	/// </summary>
	void HandleMoveEnd()
	{
		int typeWhenMoveIsOver = DataConfig.behavier_when_stop;
		switch ((COMEBACK_TYPE)typeWhenMoveIsOver)
		{
			case COMEBACK_TYPE.STAY:    // 原地停下
		        _moveParam.linear.isStop	= true;
		        break;
		    case COMEBACK_TYPE.TO_OWNER: // 往回飞
		        _moveParam.moveType			= 2;
		        SetSelTarget(ObjInfo.ownerID);
		        break;
		    case COMEBACK_TYPE.REFRESH_TARGET: // 继续飞
		        UEObject target			= UEGlobal.GetObject(GetSelTarget());
				if (target != null)
		        {
	                Vector3 targetPos		= target.IsHostPlayer() ? target.GetPos() : target.GetServerPos();
					ObjInfo.dir				= targetPos - ObjInfo.linearCurPos;
					ObjInfo.dir.y			= 0.0f;
					ObjInfo.dir.Normalize();
					ObjInfo.initPos			= GetPos();
					ObjInfo.linearMoveDist	= 0.0f;
				}
		        break;
        }
	}
	
	void StartMove()
	{
	    _isMoving	= true;
	}
	
	/// <summary>
	/// Returns true when there is no config, or for the two config combinations where TickMove
	/// itself ends the flight on arrival. SetDead uses this to decide whether to defer the
	/// disappearance.
	/// </summary>
	bool ShouldControledByClient()
	{
		if ( DataConfig == null )
			return true;
	
		switch( DataConfig.move_type )
		{
			case 2:
				if ( DataConfig.disappear_node == (int)DISAPPEAR_NODE.SDN_ARRIVE_DEST )
					return true;
				break;
			case 1:
				if ( DataConfig.disappear_node == (int)DISAPPEAR_NODE.SDN_ARRIVE_RET_POS && _moveParam.moveType == 2)
				{
					return true;
				}
				break;
		}
		
		return false;
	}
	
	public bool IsNearGround()	{ return _moveParam.nearGround;	}
	
	UEWorld GetWorld()
	{
		return SubObjMan == null ? null: SubObjMan.masterWorld;
	}

	/// <summary>
	/// If dead is set while the object is client-controlled and still moving, only the flag
	/// changes. Otherwise motion stops, the disappear action plays for model types, and the counter
	/// period becomes disappearTimeInMillisec (0 without config). IncCounter(1) then lifts the
	/// counter above zero so Tick starts advancing it.
	/// </summary>
	public void SetDead(bool dead)
	{
		if (dead)
		{
			States |= 0x0000000000000001;
			
			// 飞行过程中到达目标, 不会马上消失, 要等服务器告诉客户端参与者
			if (ShouldControledByClient() && _isMoving)
			{
			}
			else
			{
		        _isMoving		= false;
		        
		        if (DataConfig != null && mModelEntity != null)
				{
		        	switch ( DataConfig.imitate_type )
		        	{
						case 0:
						case 1:
						{
							if(!String.IsNullOrEmpty(DataConfig.disappearActName))
							{
							    PlaySkillAction(DataConfig.disappearActName, true);
							}
						}
						break;
		        	}
		        }
			
				if (DataConfig != null)
				{
					_cntDisappear.period		= (uint)DataConfig.disappearTimeInMillisec;
				}
				else
				{
					_cntDisappear.period		= 0;
				}
				
				_cntDisappear.Reset(false);
				_cntDisappear.IncCounter(1);
			}
		}
		else
		{
			// Only bit 0 is cleared; the disappear counter is left as it is.
			States &= 0xfffffffffffffffe;
		}
	}
	

	/// <summary>
	/// 得到拥有者
	/// </summary>
	/// <returns>The owner object.</returns>
	public UEObject GetOwnerObj()
	{
		return UEGlobal.GetObject(ObjInfo.ownerID);
	}
	
	public bool ShouldDisappear()
	{
		if ( _cntDisappear.IsFull() )
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Removes the model entity from the scene and drops the reference to the state machine.
	/// </summary>
	public void ReleaseRes()
	{
		if(mModelEntity != null)
			BelraVex.BelraVexRoot.Scene.DelEntity(mModelEntity);
		
		if (SubObjFSM != null)
		{
		    SubObjFSM = null;
		}
	}
	
	
	/// <summary>
	/// 根据tid初始化
	/// </summary>
	/// <param name="tid"></param>
	/// <returns></returns>
	bool InitSubObjEssence(uint tid)
	{
		DataConfig                   = null;
		_moveParam.valid		= false;

        if (tid == 0)
        {
	        return false;
        }
        
        DATA_TYPE dataType;
        DataConfig                   = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as UEngine.SUBOBJ_CONFIG;
        if (DataConfig == null)
        {
            return false;
        }

		ParseMoveParam();

		
		return true;
	}
	
	/**
	 * @brief 解析移动参数
	 * @return *
	 */
	bool ParseMoveParam()
	{
		if (DataConfig == null)
		{
			return false;
		}
		_moveParam					= new MOVE_PARAM();
		_moveParam.moveType			= DataConfig.move_type;
		_moveParam.movePerformType	= DataConfig.move_perform_type;
		_moveParam.valid			= true;
		_moveParam.nearGround       = true;
		
		_moveParam.linear.accH		= DataConfig.acceleration;
		_moveParam.linear.minSpeed	= DataConfig.min_speed;
		_moveParam.linear.maxSpeed	= DataConfig.max_speed;
		_moveParam.linear.maxLength	= DataConfig.stop_distance;
		_moveParam.linear.isStop	= false;
		
		_moveParam.circle.initRadius		= DataConfig.circle_init_radius;
		_moveParam.circle.radiusChgSpeed	= DataConfig.circle_radius_inc_speed;
		_moveParam.circle.minRadius			= DataConfig.circlr_min_radius;
		_moveParam.circle.maxRadius			= DataConfig.circle_max_radius;
		_moveParam.circle.clockwise			= DataConfig.circle_clockwise;
		
		return true;
	}

	/// <summary>
	/// 释放函数
	/// </summary>
	public override void Release()
	{
		ReleaseRes();
		base.Release();
	}
	
	/// <summary>
	/// 处理服务器移动命令
	/// </summary>
	/// <param name="cmd"></param>
	/// <returns></returns>
	public int On_GSCmd_OBJECT_MOVE(UEGSS2CObjectMove cmd)
	{
		return 0;
	}
	
	/// <summary>
	/// 模型的模拟移动
	/// 考虑到移动参数较多, 如果在Lua中传输的话, 情况会更糟, 因此只得在c#中模拟
	/// </summary>
	/// <param name="dir">方向</param>
	/// <param name="speed">模型移动速度, 不需要按帧率控制</param>
	/// <param name="time">移动多少秒</param>
	public Vector3 MoveStep(Vector3 dir, float speed, float time)
    {
	    Vector3 assignDir = dir;
	
	    if(speed < 0.0f)
	    {
		    assignDir = -dir;
		    speed = -speed;
	    }
	    
	    mMoveCD.Pos			= GetPos();
	    mMoveCD.Dir			= assignDir;
	    mMoveCD.Velocity	= speed;
	    mMoveCD.TimeSec		= time;
	    mMoveCD.TraceGnd	= true;
	    
	    UECollision.ObjectGroundMove(mMoveCD);

	    Vector3 moveResult	= mMoveCD.Pos;
	    GroundNormal				= mMoveCD.Normal;
	    
	    return moveResult;
    }


	/**
	 *	@brief		判断是否死了，找服务器要来的状态位
	 */
	public override bool IsDead()
	{
		return (States & 0x0000000000000001) != 0;
	}
    
    /// <summary>
	/// 子物体的技能效果
	/// </summary>
	/// <param name="cmd"></param>
	public void TakeEffect(UEGSS2CSubObjTakeEffect cmd)
    {
        if (cmd == null || IsDead())
        {
            return;
        }
        
        // 获得特效处理器
        SkillExpTypes.SKILL_PROCESS skillprocess = UESkill.GetProcessByID(cmd.idPerform);
        if (skillprocess == null)
        {
            return;
        }

        string attackaction = skillprocess.action.GetName(null);
		if(!String.IsNullOrEmpty(attackaction))
		{
			// 查找目标
			BelraVex.UEEntity target	= null;
			if ( cmd.idTarget > 0 )
			{
				if ( UENetDef.IsNPCID(cmd.idTarget) )
				{
					UENPC npc			= UEGlobal.GetNPC(cmd.idTarget);
					if (npc != null)
					{
						target		= npc.GetActiveEntity();
					}
				}
				else if ( UENetDef.IsPlayerID(cmd.idTarget) )
				{
					UEPlayer player		= UEGlobal.GetPlayer(cmd.idTarget);
					if (player != null)
					{
						target		= player.PlayerEntity;
					}
				}
				else if ( UENetDef.IsSubObjID(cmd.idTarget) )
				{
					UESubObj subObj		= UEGlobal.GetSubObj(cmd.idTarget);
					if (subObj != null)
					{
						target		= subObj.mModelEntity;
					}
				}
			}
			
			// 通过skillprocess播放特效
			SkillATTParam attParam		= new SkillATTParam(target, cmd.pos);
			
			PlaySkillAction(attackaction, true, skillprocess.action.GetActionTime(null), attParam);
		}
    }
    
    /// <summary>
    /// Does nothing when there is no model, which is the case for imitate types 2 and 3 or before
    /// loading. Without att, the target id is 0 and the target position is the zero vector.
    /// </summary>
    public override void PlaySkillAction(string actname, bool restart = false, int time = 0, SkillATTParam att = null)
    {

        if(mModelEntity == null)
            return;

		BelraVex.UEActionParam actionParam	= new BelraVex.UEActionParam(actname);
		actionParam.playTime                = time;
		actionParam.restart                 = restart;
		actionParam.targetentityid          = att == null ? 0 : att.GetTargetID();
		actionParam.targetPos               = (att == null ? Vector3.zero : att.targetPos);
		actionParam.effectlv				= GetEffectLvl();

		//攻击表现
        UEObjectUtil.EntityPlayQueueAction(mModelEntity, actionParam, false);
    }
	
	/// <summary>
	/// Does nothing without a model, a target or a path. The effect restarts every time and does
	/// not shake the camera.
	/// </summary>
	public void PlayAtt(string attPath, BelraVex.UEEntity target)
	{
		if ( mModelEntity == null || target == null || String.IsNullOrEmpty(attPath) )
		{
			return;
		}
		
		BelraVex.UEActionParam actionParam	= new BelraVex.UEActionParam(attPath);
		
		actionParam.playTime				= 0;
		actionParam.restart					= true;
		actionParam.targetentityid			= target.ID;
		actionParam.shakecamera				= false;
		
		actionParam.effectlv				= GetEffectLvl();
		
		mModelEntity.PlayAttackActionByName(actionParam);

	}
	
	/// <summary>
	/// Only sub-objects owned by the host player can get NORMAL, and only at GeneralLevel 1 or 2.
	/// Every other case gets LESS, including a missing config.
	/// </summary>
	BelraVex.EffectLV GetEffectLvl()
	{
		UEConfig cfg 	= UEGlobal.GetConfig();
		if(cfg == null)
			return BelraVex.EffectLV.LESS;
		
		long hostId				= UEGlobal.GetHostPlayerID();
		if(ObjInfo.ownerID == hostId)
		{
			switch(cfg.SysSet.GeneralLevel)
			{
			default:
				return BelraVex.EffectLV.LESS;
			case 1:
				return BelraVex.EffectLV.NORMAL;
			case 2:
				return BelraVex.EffectLV.NORMAL;
			}
		}
		
		return BelraVex.EffectLV.LESS;
		
	}
	
	public float GetOffsetY()
	{
		return offsetY;
	}
	
	/// <summary>
	/// Only counters that exist and are not paused count down.
	/// </summary>
	protected void TickBuff(uint deltime)
	{
		for(int i = 0;i < mBuffInfo.Count;i++)
		{
			BuffInfo info	= mBuffInfo[i];
			if(info.buffCounter != null && !info.buffCounter.pause)
			{
			    info.buffCounter.DecCounter(deltime);
			}
		}
	}
	
	/// <summary>
	/// 清除作用在身上的buff的特效
	/// </summary>
	public void ClearBuffEffect()
	{
		for(int i = 0;i < mBuffInfo.Count;i++)
		{
			BuffInfo info		= mBuffInfo[i];
			
			BelraVex.BelraVexRoot.UEAttackActionMan.RemoveAttackAction(info.playedAttID);
		}
		
		mBuffInfo.Clear();
	}
	
	/// <summary>
	/// A buff is identified by its id plus endTime. New buffs play their attack effect from the
	/// sender, a player or an NPC, onto this model. Old entries with no match in the new list have
	/// their effect removed, and then the new list replaces the old one. A counter exists only when
	/// endTime &gt; 0; for example, persistTime 2.5 gives a period of 2500.
	/// </summary>
	public void SetBuff(UEGSS2CObjectBuffNotify cmd)
	{
		bool beFound					= false;
		List<BuffInfo> mTmpBuffInfo		= new List<BuffInfo>();
		for(int i = 0;i < cmd.count;i++)
		{
			UEGSS2CObjectBuffNotify.Buff_T buff	= cmd.buffList[i];
			BuffInfo info				= new BuffInfo();
			info.id						= buff.buff;
			info.level					= buff.level;
			info.endTime				= buff.buffEndTime;
			info.persistTime			= buff.persistTime;
			info.sender					= buff.sender;
			
			if ( info.endTime > 0 )
			{
				info.buffCounter		= new UECounter();
				info.buffCounter.period	= (uint)(info.persistTime * 1000);
				info.buffCounter.Reset(true);
				info.buffCounter.pause	= false;
			}
			
			beFound						= false;
			for(int j = 0;j < mBuffInfo.Count;j++)
			{
				if(mBuffInfo[j].id == buff.buff && mBuffInfo[j].endTime == buff.buffEndTime)
				{
					info.playedAttID	= mBuffInfo[j].playedAttID;
					beFound				= true;
					break;
				}
			}
			
			// add new bufft
			if(!beFound)
			{
				// 填入效果
				SkillExpTypes.SKILL_BUFF buffexp	= UEBuff.GetBuffById(info.id);
				if(buffexp != null)
				{
					string att				= buffexp.GetAttName();
					if(!String.IsNullOrEmpty(att))
					{
						if ( UENetDef.IsPlayerID(buff.sender) )
						{
							UEPlayer player	= UEGlobal.GetPlayerMan().GetPlayer(buff.sender);
							if ( player != null )
							{
								info.playedAttID	= player.PlayAtt(att, mModelEntity);
							}
						}
						else if ( UENetDef.IsNPCID(buff.sender))
						{
							UENPC npc			= UEGlobal.GetNPC(buff.sender);
							if ( npc != null )
							{
								info.playedAttID	= npc.PlayAtt(att, mModelEntity);
							}
						}
					}
				}
			}
			
			// A buff kept from the old list carries over its existing playedAttID.
			mTmpBuffInfo.Add(info);
		}

		// 找到那些本地有，现在没有的，并移除启动的buff
		for(int i = 0;i < mBuffInfo.Count;i++)
		{
			// 在tmp里找
			BuffInfo loacalBuff		= mBuffInfo[i];
			bool stillOn			= true;
			for(int j = 0;j < mTmpBuffInfo.Count;j++)
			{
				if (loacalBuff.id == mTmpBuffInfo[j].id
					&& loacalBuff.endTime == mTmpBuffInfo[j].endTime)
				{
					stillOn				= false;
					break;
				}
			}
			
			if ( stillOn )
			{
				// 卸载buff效果
				BelraVex.BelraVexRoot.UEAttackActionMan.RemoveAttackAction(loacalBuff.playedAttID);
			}
		}
		
		mBuffInfo	= mTmpBuffInfo;
	}

	/// <summary>
	/// 子物体运动信息
	/// </summary>
	struct MOVE_PARAM
	{
	    public bool valid;
	    public bool nearGround;
	    public int moveType;
	    public int movePerformType;
	
		/// <summary>
		/// 直线移动类型参数
		/// </summary>
		public struct LINEAR_PARAM
		{
			public float	accH;		// 运动方向的加速度
			public float	minSpeed;	// 速度限制
			public float	maxSpeed;
			public float	maxLength;	// 子物体最大运行距离 运动中的曲线
			public bool		isStop;
		}
		public LINEAR_PARAM linear;				// 直线参数
		
		/// <summary>
		/// 圆周移动类型参数
		/// </summary>
		public struct CIRCLE_PARAM
		{
		    public float initRadius;
		    public float radiusChgSpeed;		// 半径速率
		    public float minRadius;
		    public float maxRadius;
		    public bool clockwise;				// 顺时针逆时针
		}
		public CIRCLE_PARAM circle;
	};

	/// <summary>
	/// Holds per-spawn runtime data. Init recreates it, and TickMove updates its current position,
	/// speed and distance.
	/// </summary>
	public class SUBOBJ_INFO
	{
	    public long ownerID;                // 父物体ID
	    public long targetID;               // 锁定目标ID
		public Vector3 initPos;				// 子物体起始位置
		public Vector3 dir;					// 子物体起始速度方向

		public float initSpeed;				// 初速度

		public float livedTime;			// 子物体当前生存时间, 单位转化成秒, 从子物体出生开始计时
		
		public uint tidWeapon;				// 武器tid
		public int midWeapon;				// 武器mid
		public int weaponReinforceLvl;		// 武器强化等级
		
		// 直线
		public Vector3 linearCurPos;		// 计算出来物体当前位置
		public float equalVelPlayTime;		// 匀加速下的匀速运动能保持的时间, 根据加速度计算出来
		public float linearCurSpeed;		// 处理加速度后速度可能发生改变, 可用deltaTime统一计算
		public float linearMoveDist;		// 记录子物体已经移动的距离
		
		// 环绕
		public Vector3 circleCenter;
		public float circleInitAngleSpeed;	// 初始角速度
		public float circleInitRadius;		// 初始半径
		public float circleInitYaw;			// 初始角度偏移量
		public float circleCurAngleSpeed;	// 当前角速度
		public float circleMoveAngle;		// 已经转过的弧度
	}
}
