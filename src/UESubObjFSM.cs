/*
 * State machine for a sub-object. It begins in the stand state. It builds the stand, move and dead
 * states on demand, caches them by id and resets a cached state when reusing it. Stand, move and
 * dead events are routed to the matching handler of the current state.
 */
using UnityEngine;
using UEngine;

public class UESubObjFSM : UEObjFSM
{
    public UESubObjFSM(UESubObj obj) : base(obj)
    {
        subObj  = obj;
        ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }
    
    /// <summary>
    /// same with owner
    /// </summary>
    public UESubObj subObj { get; set; }
    
    /// <summary>
    /// Returns null unless the current state exists and has the stand id. The move and dead getters
    /// below follow the same rule.
    /// </summary>
    public UESubObjStateStand GetCurStateAs_Stand()
	{
		if (curState == null || curState.idState != STATE_ID.STATE_STAND)
			return null;

		return curState as UESubObjStateStand;
		
    }
    
    /// <summary>
    /// Get the state as move.
    /// </summary>
    /// <returns></returns>
    public UESubObjStateMove GetCurStateAs_Move()
	{
		if (curState == null || curState.idState != STATE_ID.STATE_MOVE)
			return null;

		return curState as UESubObjStateMove;
		
    }
	
	
    public UESubObjStateDead GetCurStateAs_Dead()
	{
		if (curState == null || curState.idState != STATE_ID.STATE_DEAD)
			return null;

		return curState as UESubObjStateDead;
		
    }
    
    /// <summary>
    /// 创建状态对象
    /// </summary>
    /// <param name="state">State.</param>
    protected override UEObjState CreateState(STATE_ID state)
    {
        UEObjState stateObj = null;
        cachedStateDic.TryGetValue(state, out stateObj);
        if (stateObj != null)
        {
            stateObj.ResetState();
        }else
        {
            switch(state)
		    {
		        case STATE_ID.STATE_STAND:
		            stateObj =  new UESubObjStateStand(this);
		            break;
		        case STATE_ID.STATE_MOVE:
		            stateObj =  new UESubObjStateMove(this);
		            break;
                case STATE_ID.STATE_DEAD:
                    stateObj = new UESubObjStateDead(this);
                    break;
		    }

            cachedStateDic.Add(state, stateObj);
        }
        return stateObj;
        
    }
    
    /// <summary>
    /// Returns NORESPONSE when the current state is not a sub-object state, and EVENTINVALID for
    /// any event other than stand, move or dead.
    /// </summary>
    protected override EVENT_RET DispatchEvent(EVENT_ID evt)
    {
        UESubObjState state = curState as UESubObjState;
        if (state == null)
        {
            return EVENT_RET.NORESPONSE;
        }

        EVENT_RET ret = EVENT_RET.NORESPONSE;
        switch(evt)
        {
            case EVENT_ID.EVENT_STAND:
                ret = state.OnEvent_Stand();
                break;
            case EVENT_ID.EVENT_MOVE:
                ret = state.OnEvent_Move();
                break;
            case EVENT_ID.EVENT_DEAD:
                ret = state.OnEvent_Dead();
                break;
            default:
                ret = EVENT_RET.EVENTINVALID;
                break;

        }
        return ret;
    }
}
