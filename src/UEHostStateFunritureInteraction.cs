/*
 * Runs the host's interaction with a piece of home furniture as a sequence of phases.
 * RoteToInteract turns the host toward the furniture's hang point and starts ROTE_AND_PREPARE;
 * Tick then advances one phase at a time, attaching the host and playing the begin and loop
 * actions, then holding the idle loop with an exit dialog, and finally playing the ending actions
 * before returning to standing. The once flags make each phase's setup run on a single tick, and
 * leaving the state closes the dialog, ends the interaction on the host and clears everything
 * through ResetState.
 */
using UnityEngine;
using BelraVex;

public class UEHostStateFunritureInteraction : UEHostState
{
    /// <summary>
    /// NONE is the resting value; Tick does no work until RoteToInteract or outside code moves the
    /// state on.
    /// </summary>
    public enum State
    {
        NONE,
        ROTE_AND_PREPARE,
        BEGIN,
        IDLE,
        END,
    }
    public State state = State.NONE;
    public UEHomeFurnitureObjBase mfurnitureObj = null;
    /// <summary>
    /// Times how long the turn phase lasts; its period is set to SET_DIR_TIME in ResetState.
    /// </summary>
    private UECounter mCount = new UECounter();
    /// <summary>
    /// Counted in the same units as the deltime that Tick passes to IncCounter.
    /// </summary>
    private const int SET_DIR_TIME = 200;
    /// <summary>
    /// Each of these four flags guards work that must happen only once per interaction; ResetState
    /// clears all of them.
    /// </summary>
    public bool isBeginPlayOnce = false;
    public bool isCyclePlayOnce = false;
    public bool isEndPlayOnce = false;
    public bool endMsgSendOnce = false;
	
	public UEHostStateFunritureInteraction(UEHostFSM fsm) : base(fsm)
	{
		idState = STATE_ID.STATE_FURNITURE_INTERACTION;
        // Calling ResetState here sets the counter period before the first Tick can use it.
        ResetState();
	}

    public override void ResetState()
    {
        mCount.period = SET_DIR_TIME;
        mCount.Reset(false);
        state = State.NONE;
        isBeginPlayOnce = false;
        isCyclePlayOnce = false;
        isEndPlayOnce = false;
        endMsgSendOnce = false;
        base.ResetState();
    }
	
	public override EVENT_RET OnEvent_FrunitureInteraction()
	{
		// A host still in prepare-fighting mode is taken out of it when the interaction event
		// arrives.
		if (mHostPlayer != null && mHostPlayer.PrepareFighting == true)
		{
            mHostPlayer.LeavePrepareFighting();
        }

        return EVENT_RET.PROCESSED;
	}
	
	public override void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
	{
		base.BeforeLeaveState(nextState, evt);

        // Closes the exit dialog that the IDLE phase opens.
        UEGlobal.GetUIMan().CloseDialog<DlgFurnitureExit>();
		
		if (mHostPlayer != null)
        {
		    mHostPlayer.EndFurnitureInteraction();
        }
        // The reset comes after the host's interaction ends, so a later entry starts again from
        // NONE with all flags cleared.
        ResetState();
	}

    /// <summary>
    /// Needs the host entity, the furniture's interact operation and the host's furnitureInteract
    /// data; if any is missing, the furniture is stored but the state does not change.
    /// </summary>
    public void RoteToInteract(UEHomeFurnitureObjBase furnitureobj, bool isEnter)
    {
		mfurnitureObj = furnitureobj;
        //roate the host to the model furniture            
        if (mHostPlayer != null && mHostPlayer.GetActiveEntity() != null && mfurnitureObj != null && furnitureobj.InteractOperate != null
            && mCount != null && mHostPlayer.furnitureInteract != null)
        {
            // The hang point is chosen by the host's hangInteractId.
            UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT furnitureHanger =
                furnitureobj.InteractOperate.GetFurnitureHang(mHostPlayer.furnitureInteract.hangInteractId)
                    as UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT;

            if (furnitureHanger != null)
            {
                // The direction to face is computed from the host's "CC_Ride" bone and its object
                // transform.
                Transform hanger = mHostPlayer.GetActiveEntity().GetModelTransform("CC_Ride");
                if (hanger != null)
                {
                    Vector3 lookdir = furnitureHanger.GetHangRoteDir(hanger, mHostPlayer.ObjTransform);
                    mHostPlayer.SetDestDir(lookdir, 100);
                    // Entering the turn phase restarts the counter, so the turn always gets a full
                    // SET_DIR_TIME.
                    state = State.ROTE_AND_PREPARE;
                    mCount.Reset(false);
                }
            }
        }
    }

    public override bool Tick(uint deltime)
    {
		// The base tick result is not used; this override returns true on every path.
		base.Tick(deltime);

        // The hang point is looked up again on every tick; if it cannot be found, no phase
        // advances.
        if (mfurnitureObj != null && mfurnitureObj.InteractOperate != null && mHostPlayer.furnitureInteract != null)
        {
            int interactionId = mHostPlayer.furnitureInteract.hangInteractId;

            UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT furnitureHanger = mfurnitureObj.InteractOperate.GetFurnitureHang(interactionId)
                as UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT;

            if (furnitureHanger != null)
            {
                switch (state)
                {
                    case State.ROTE_AND_PREPARE:
                        if (mCount != null && mHostPlayer != null)
                        {
                            // Until the period has passed, the home walk action plays on each
                            // tick; once it has, the move layer is stopped and the walk-stop
                            // action plays before BEGIN is entered.
                            if (mCount.IncCounter(deltime) == true)
                            {
                                state = State.BEGIN;
                                mHostPlayer.StopLayerAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
                                mHostPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK_STOP, false, true);
                                mCount.Reset(false);
                            }
                            else
                            {
                                mHostPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK, false, false);
                            }
                        }
                        break;

                    case State.BEGIN:
                        // On the first BEGIN tick the host is attached to the furniture and both
                        // begin actions and both loop actions are requested.
                        if (isBeginPlayOnce == false)
                        {
                            isBeginPlayOnce = true;
                            UELogMan.LogError("INTERATION begin");
                            if (mfurnitureObj.GetActiveEntity() != null && mHostPlayer.GetActiveEntity() != null)
                            {
                                // interactionId indexes both bone tables, picking the furniture's
                                // hanger bone and the matching host bone.
                                mfurnitureObj.GetActiveEntity().AddEntityAttacher(BelraVex.UEModelBoneDef.HomeFurnitureHanger[interactionId], mHostPlayer.GetActiveEntity(), BelraVex.UEModelBoneDef.HHHomeFurniture[interactionId], "CC_Ride");
                                mHostPlayer.PlayAction(furnitureHanger.personal_beginning_operation, true, false);
                                mfurnitureObj.PlayAction(furnitureHanger.beginning_operation, true, false);
                                mHostPlayer.PlayAction(furnitureHanger.personal_circular_operation, true, false);
                                mfurnitureObj.PlayAction(furnitureHanger.circular_operation, true, false);

                                // Logs the furniture's and the player's begin action names.
                                UELogMan.LogError(string.Format("家具动作:{0} 人物动作: {1}", furnitureHanger.beginning_operation, furnitureHanger.personal_beginning_operation));
                            }
                        }
                        else
                        {
                            // On later BEGIN ticks the phase waits until neither begin action is
                            // still playing.
                            bool isEntityActionOver = false;
                            bool isPlayerActionOver = false;

                            string actionNamePlayer = UEGlobal.GetActionNames().GetPlayerActionName(furnitureHanger.personal_beginning_operation, UEPlayerDef.MOUNT_MODE.MOUNT_NONE, UEPlayerDef.BIND_MODE.BIND_NONE); 
                            if( mHostPlayer.GetActiveEntity() != null && !mHostPlayer.GetActiveEntity().IsActionPlaying(actionNamePlayer))
                            {
                                isPlayerActionOver = true;
                            }

                            string actionName = UEGlobal.GetActionNames().GetNPCActionName( furnitureHanger.beginning_operation);
                            if(mfurnitureObj.GetActiveEntity() != null && !mfurnitureObj.GetActiveEntity().IsActionPlaying(actionName) )
                            {
                                isEntityActionOver = true;
                            }
 
                            // Both must be over; if either entity is missing its flag stays false
                            // and the phase does not move on.
                            if (isEntityActionOver)
                            {
                                if (isPlayerActionOver)
                                {
                                    state = State.IDLE;
                                }
                            }
                        }
                        break;
                    case State.IDLE:
                        {
                            // The first IDLE tick stops the current instance's background music
                            // when the hang point's circular_sound is 1.
                            if (isCyclePlayOnce == false)
                            {
                               isCyclePlayOnce = true;
                               UELogMan.LogMsg("INTERATION Cycle");
 
                                if (furnitureHanger.circular_sound == 1)
                                {
                                    UEWorld world = UEGlobal.GetCurWorld();
                                    if (world != null)
                                    {
                                        UEInstance instance = UEGlobal.GetInsanceConf();
                                        if (instance != null)
                                        {
                                            InstanceInfo instanceInfo = instance.GetInstanceInfo(world.InstanceID);
                                            if (instanceInfo != null)
                                            {
                                                BelraVex.BelraVexRoot.SoundMan.StopMusic(instanceInfo.BackMusic);
                                            }
                                        }
                                    }
                                }

                                UELogMan.LogError(string.Format("家具动作:{0} 人物动作: {1}", furnitureHanger.circular_operation, furnitureHanger.personal_circular_operation));
                            }

                            // The exit dialog is reopened on any IDLE tick where it is not found.
                            DlgFurnitureExit dlg = UEGlobal.GetUIMan().GetDialog<DlgFurnitureExit>();
                            if(dlg == null)
                            {
                                dlg = UEGlobal.GetUIMan().OpenDialog<DlgFurnitureExit>(false);
                                if(dlg != null)
                                {
                                    FURNITURE_CONFIG.InteractEvent type = FURNITURE_CONFIG.InteractEvent.NONE;
                                    if(mfurnitureObj != null && mfurnitureObj.mFurnitureConfig != null)
                                    {
                                        // The dialog gets the furniture config's interact event,
                                        // or NONE when the config is missing.
                                        type = (FURNITURE_CONFIG.InteractEvent)mfurnitureObj.mFurnitureConfig.furniture_interact_event;
                                    }
                                    dlg.SetEventType(type);
                                }
                            }

                            // The interaction-end message goes to the server only once, on the
                            // first IDLE tick where the joystick is pushed.
                            if (endMsgSendOnce == false)
                            {
                                if (mHostFSM.PushInfo.JoystickPush == true)
                                {
                                    UEC2SCmd.HomeInteractionEnd();
                                    endMsgSendOnce = true;
                                }
                            }
                        }
                        break;
                    case State.END:

                        // On the first END tick the default music is restored, the ending actions
                        // start and the host's standby layer is forced to stop.
                        if (isEndPlayOnce == false)
                        {
                            isEndPlayOnce = true;

                            UELogMan.LogError("INTERATION END");
 
                            if(UEGlobal.GetGame() != null && UEGlobal.GetGame().MusicMan != null)
                            {
                                UEGlobal.GetGame().MusicMan.PlayDefaultMusic();
                            }

                            if (mfurnitureObj.GetActiveEntity() != null && mHostPlayer.GetActiveEntity() != null)
                            {
                                mHostPlayer.PlayAction(furnitureHanger.personal_ending_operation, false, false);
                                mfurnitureObj.PlayAction(furnitureHanger.ending_operation, false, false);
                                mHostPlayer.GetActiveEntity().StopChannelActionForce(BelraVex.UEACTIONLAYER.STANDBY_LAYER);

                                UELogMan.LogError(string.Format("家具动作:{0} 人物动作: {1}", furnitureHanger.ending_operation, furnitureHanger.personal_ending_operation));
                            }
                        }
                        else
                        {
                            // On later END ticks the state leaves for standing only when neither
                            // ending action is still playing.
                            bool isEntityActionOver = false;
                            bool isPlayerActionOver = false;

                            string actionNamePlayer = UEGlobal.GetActionNames().GetPlayerActionName(furnitureHanger.personal_ending_operation, UEPlayerDef.MOUNT_MODE.MOUNT_NONE, UEPlayerDef.BIND_MODE.BIND_NONE); 
                            if( mHostPlayer.GetActiveEntity() != null && !mHostPlayer.GetActiveEntity().IsActionPlaying(actionNamePlayer))
                            {
                                isPlayerActionOver = true;
                            }

                            string actionName = UEGlobal.GetActionNames().GetNPCActionName( furnitureHanger.ending_operation);
                            if(mfurnitureObj.GetActiveEntity() != null && !mfurnitureObj.GetActiveEntity().IsActionPlaying(actionName) )
                            {
                                isEntityActionOver = true;
                            }
 
                            if (isEntityActionOver)
                            {
                                if (isPlayerActionOver)
                                {
                                    ChangeToStand(EVENT_ID.EVENT_STAND);
                                }
                            }
                        }

                        break;
                }
            }
        }

        return true;
    }
}
