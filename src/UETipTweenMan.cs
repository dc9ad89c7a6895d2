using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tips that fly over the screen (experience, level up, fight power, props, server level),
/// queued and shown one after another: the next shows once the one showing says its time is up.
/// </summary>
public class UETipTweenMan
{
    public enum TipTweenType
    {
        Exp = 0,
        LvlUp,
        FightPoint,
        Prop,
        ServerLevelChange,
    }

    /// <summary>
    /// A tip that plays: when (ms, on the tick clock) the next may come.
    /// </summary>
    public interface ITipTween
    {
        float GetNextTipTime();
    }

    public class TipTween
    {
        public TipTweenType Type;
        public object[] Args;
    }

    private readonly Queue<TipTween> mQueue = new Queue<TipTween>();
    private ITipTween mPlaying;
    private float mNextTime;

    public int Count { get { return mQueue.Count; } }

    public void AddTween(TipTweenType type, params object[] args)
    {
        TipTween t = new TipTween();
        t.Type = type;
        t.Args = args;
        mQueue.Enqueue(t);
    }

    public TipTween Peek()
    {
        return mQueue.Count > 0 ? mQueue.Peek() : null;
    }

    /// <summary>
    /// The tip that is now showing; it tells when the next one may come.
    /// </summary>
    public void SetPlaying(ITipTween tween)
    {
        mPlaying = tween;
        mNextTime = tween == null ? 0 : UETimeUtil.GetMilliSecond() + tween.GetNextTipTime() * 1000f;
    }

    /// <summary>
    /// The next tip, once the showing one's time is up (now in ms); null while it plays.
    /// </summary>
    public TipTween Next(float now)
    {
        if (mQueue.Count == 0 || (mPlaying != null && now < mNextTime))
            return null;
        mPlaying = null;
        return mQueue.Dequeue();
    }

    /// <summary>
    /// Plays the next tip when its time comes: an exp gain on the large exp of DlgCommonExp.
    /// </summary>
    public void Tick()
    {
        TipTween tip = Next(UETimeUtil.GetMilliSecond());
        UIManager uiMan = UEGlobal.GetUIMan();
        DlgCommonExp dlg = uiMan == null ? null : uiMan.GetDialog<DlgCommonExp>();
        if (tip == null || tip.Type != TipTweenType.Exp || dlg == null || dlg._largeExp == null)
            return;
        dlg._largeExp.Show();
        dlg._largeExp.PlayTween((IncExp)tip.Args[0], (Vector3)tip.Args[1]);
        SetPlaying(dlg._largeExp);
    }
}
