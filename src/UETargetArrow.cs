using UnityEngine;

/// <summary>
/// The arrow that marks the host's target: it plays enter when a target is taken, exit when it is
/// left, and "select none" over the host while he has none; it tells whether he attacks it.
/// </summary>
public class UETargetArrow : MonoBehaviour
{
    public enum ArrowState
    {
        NONE,
        ENTER,
        EXIT,
        SELECT_NONE,
    }

    private long mCurTargetID;

    public ArrowState State { get; private set; }
    public bool HostAttacking { get; private set; }

    public long GetCurTargetID()
    {
        return mCurTargetID;
    }

    public void SetCurTargetID(long id)
    {
        mCurTargetID = id;
    }

    public void SetHostAttackingFlag(bool attacking)
    {
        HostAttacking = attacking;
    }

    public void PlayEnter()
    {
        State = ArrowState.ENTER;
        gameObject.SetActive(true);
    }

    public void PlayExit()
    {
        State = ArrowState.EXIT;
    }

    public void PlayNone()
    {
        State = ArrowState.NONE;
        gameObject.SetActive(false);
    }

    public void PlaySelectNone()
    {
        State = ArrowState.SELECT_NONE;
        gameObject.SetActive(true);
    }

    public bool IsPlaySelectNone()
    {
        return State == ArrowState.SELECT_NONE;
    }
}
