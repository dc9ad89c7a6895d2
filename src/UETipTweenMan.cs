using System.Collections.Generic;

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
        mNextTime = tween == null ? 0 : tween.GetNextTipTime();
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
}
