/*
 * One EventParam is shared by all states of a machine. States such as the NPC move state read it
 * when entered, so it must be filled before the change. ChangeCurState calls the old state's
 * BeforeLeaveState, swaps curState, calls the new state's BeforeChangeFromState, then dispatches
 * the event. Subclasses supply states through NewState and extra events through DispatchEvent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object's state machine: it keeps one state current, makes the states it changes to (each
/// made once and reused) and hands each event to the current state.
/// </summary>
public class UEObjFSM
{
    public class StandParam
    {
        public bool revive;
    }

    public class ServMoveParam
    {
        public Vector3 DestPos;
        public Vector3 DestDir;
        public int TimeCnt;
        public float MoveSpeed;
    }

    public class PathMoveParam
    {
        public uint tidConf;
        public int idxChk;
    }

    public class EventParam
    {
        public StandParam Stand = new StandParam();
        public ServMoveParam ServMove = new ServMoveParam();
        public PathMoveParam Pathmove = new PathMoveParam();
        public EventParamPerform Perform = new EventParamPerform();
        public bool corpse;
    }

    /// <summary>
    /// One object per state id, kept for the machine's life and reset each time it is reused.
    /// </summary>
    protected Dictionary<STATE_ID, UEObjState> cachedStateDic = new Dictionary<STATE_ID, UEObjState>();

    public UEObjFSM(UEObject obj)
    {
        Owner = obj;
        Param = new EventParam();
    }

    public UEObject Owner { get; private set; }
    public UEObjState curState { get; protected set; }
    public EventParam Param { get; private set; }

    public EventParam GetEventParam()
    {
        return Param;
    }

    /// <summary>
    /// Leaves the current state for state and hands evt to the new one. Changing to the state
    /// already current changes nothing.
    /// </summary>
    public EVENT_RET ChangeCurState(STATE_ID state, EVENT_ID evt)
    {
        // A repeated state returns HANDLED without running the entry hook or dispatching evt.
        if (curState != null && curState.idState == state)
        {
            return EVENT_RET.HANDLED;
        }
        UEObjState newState = CreateState(state);
        if (newState == null)
        {
            return EVENT_RET.EVENTINVALID;
        }
        UEObjState preState = curState;
        if (preState != null)
        {
            // The old state leaves while curState is still itself. The new state's entry hook
            // already sees itself as curState.
            preState.BeforeLeaveState(state, evt);
        }
        curState = newState;
        newState.BeforeChangeFromState(preState, evt);
        // EVENT_UNKNOWN means change only. The dispatch result is dropped; HANDLED is returned
        // either way.
        if (evt != EVENT_ID.EVENT_UNKNOWN)
        {
            DispatchEvent(evt);
        }
        return EVENT_RET.HANDLED;
    }

    public EVENT_RET OnEvent(EVENT_ID evt)
    {
        if (curState == null)
        {
            // No state is current before the first ChangeCurState.
            return EVENT_RET.NORESPONSE;
        }
        return DispatchEvent(evt);
    }

    public virtual void Tick(uint deltime)
    {
        if (curState != null)
        {
            curState.Tick(deltime);
        }
    }

    public void OnModelLoaded()
    {
        if (curState != null)
        {
            curState.OnModelLoaded();
        }
    }

    /// <summary>
    /// Makes the state object for state, or gives the one made before after resetting it.
    /// </summary>
    protected virtual UEObjState CreateState(STATE_ID state)
    {
        UEObjState stateObj = null;
        if (cachedStateDic.TryGetValue(state, out stateObj))
        {
            // The reused object may keep values from its last use, so it is reset before it is
            // entered again.
            stateObj.ResetState();
            return stateObj;
        }
        stateObj = NewState(state);
        if (stateObj != null)
        {
            cachedStateDic.Add(state, stateObj);
        }
        return stateObj;
    }

    protected virtual UEObjState NewState(STATE_ID state)
    {
        return null;
    }

    protected virtual EVENT_RET DispatchEvent(EVENT_ID evt)
    {
        switch (evt)
        {
            case EVENT_ID.EVENT_STAND:
                return curState.OnEvent_Stand();
            case EVENT_ID.EVENT_DEAD:
                return curState.OnEvent_Dead();
            case EVENT_ID.EVENT_CONTROLLED:
                return curState.OnEvent_Controlled();
            case EVENT_ID.EVENT_HUGGED:
                return curState.OnEvent_Hugged();
            case EVENT_ID.EVENT_FURNITURE_INTERACTION:
                return curState.OnEvent_FrunitureInteraction();
            case EVENT_ID.EVENT_INTERRUPT_SKILL:
                return curState.OnEvent_InterruptSkill();
        }
        // Events without a case here, and not caught by a subclass, give EVENTINVALID.
        return EVENT_RET.EVENTINVALID;
    }
}
