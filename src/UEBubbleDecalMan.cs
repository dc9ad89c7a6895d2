using System.Collections.Generic;

/// <summary>
/// Keeps the latest bubbles to show over objects, at most MAX_BUBBLES, the oldest dropped first.
/// </summary>
public class UEBubbleDecalMan
{
    public const int MAX_BUBBLES = 32;

    private static UEBubbleDecalMan sInstance;

    private List<UEBubbleDecalList.BubbleArg> mBubbles = new List<UEBubbleDecalList.BubbleArg>();

    public static UEBubbleDecalMan GetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new UEBubbleDecalMan();
        }
        return sInstance;
    }

    public void ShowBubbleDecal(UEBubbleDecalList.BubbleArg arg)
    {
        if (mBubbles.Count >= MAX_BUBBLES)
        {
            mBubbles.RemoveAt(0);
        }
        mBubbles.Add(arg);
    }

    public void Release()
    {
        mBubbles.Clear();
    }
}
