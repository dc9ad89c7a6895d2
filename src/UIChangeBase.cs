/*
 * Runs a timed progress value from 0 to 1 after an optional delay and hands it each frame to
 * ChangeTarget, which subclasses override to move, scale, fade or count something. StartToChange
 * schedules the run and Update advances it. When the run ends, an optional named message goes to
 * eventReceiver.
 */
using UnityEngine;

public class UIChangeBase : MonoBehaviour
{
    public enum ChangeDirection
    {
        Forward,
        Reverse,
    }
    public float totalTime = 2.0f;
    public ChangeDirection changeDirection = ChangeDirection.Reverse;
    public Transform target;
    public float delay = 0f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    private float mStartTime;
    private float mPassTime = 0;
    bool isChanging = false;

    void Awake()
    {
        // Without an assigned target, the component animates its own transform.
        if (target == null)
        {
            target = transform;
        }
    }

    void Update()
    {
        if (isChanging)
        {
            //时间计算
            mPassTime = Time.realtimeSinceStartup - mStartTime;
            // Real time since startup is used, so Time.timeScale does not slow the run.
            // InverseLerp clamps to 0..1, so with totalTime 2 and 0.5 s elapsed the progress is
            // 0.25, or 0.75 in Reverse.
            float timePercentNum = Mathf.InverseLerp(0, totalTime, mPassTime);

            if (changeDirection == ChangeDirection.Reverse)
            {
                timePercentNum = 1f - timePercentNum;
            }
            ChangeTarget(timePercentNum);

            if (mPassTime >= totalTime)
            {
                isChanging = false;
                SendCallback();
            }
        }
    }

    public void StartToChange()
    {
        // Cancelling a pending start first means repeated calls restart the delay instead of
        // stacking runs.
        if (IsInvoking("ToChange"))
        {
            CancelInvoke("ToChange");
        }

        Invoke("ToChange", delay);
    }

    void ToChange()
    {        
        mStartTime = Time.realtimeSinceStartup;
        isChanging = true;
    }
    public virtual void ChangeTarget(float t)
    { 
    }

    public void Reset()
    {
        isChanging = false;
        // Puts the target at the start value: 0 for Forward and 1 for Reverse, matching the first
        // value Update passes.
        ChangeTarget(changeDirection == ChangeDirection.Forward ? 0 : 1);
    }

    public void StopToEnd(bool isSendCallback)
    {
        // This passes the end value for the current direction.
        ChangeTarget(changeDirection == ChangeDirection.Forward ? 1 : 0);
        isChanging = false;
        if (isSendCallback)
        {
            SendCallback();
        }
    }

    public void SendCallback()
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
