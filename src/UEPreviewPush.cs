using System.Collections.Generic;

/// <summary>
/// Previews of what comes next, pushed to the host when something triggers them: a task done, a
/// level reached. Each preview is shown once.
/// </summary>
public class UEPreviewPush
{
    public enum TRIGGER_TYPE
    {
        TRIGGER_COMPLETE_TASK = 0,
        TRIGGER_UPGRADE,
    }

    public class PushInfo
    {
        public TRIGGER_TYPE Type;
        public int Param;
        public int PreviewID;
    }

    private readonly List<PushInfo> mPushes = new List<PushInfo>();
    private readonly HashSet<int> mShown = new HashSet<int>();

    public List<int> Pending = new List<int>();

    /// <summary>
    /// The previews that this trigger (a task id, a level) opens and that were not shown.
    /// </summary>
    public void TriggerPush(TRIGGER_TYPE type, int param = 0)
    {
        foreach (PushInfo p in mPushes)
        {
            if (p.Type == type && p.Param == param && !mShown.Contains(p.PreviewID))
            {
                mShown.Add(p.PreviewID);
                Pending.Add(p.PreviewID);
            }
        }
    }
}
