/*
 * Keeps at most one progress bar per kind, each counting seconds from a start time up to a total.
 * Show replaces any bar of the same kind and Hide drops it early. Tick advances every bar by the
 * elapsed milliseconds and removes each bar that has reached its total.
 */
using System.Collections.Generic;

/// <summary>
/// The host's progress bars (gathering, operating, casting): each runs from its start to its
/// total seconds and ends by itself when full, or earlier when hidden.
/// </summary>
public class UEProgressMan
{
    public enum DlgProgressType
    {
        Gather = 0,
        Operateing,
        Skill,
    }

    public class Progress
    {
        public float CurTime;
        public float TotalTime;
        public string Text;
        public bool ShowTime;
        public bool Cancelable;
    }

    private Dictionary<DlgProgressType, Progress> mProgresses = new Dictionary<DlgProgressType, Progress>();
    private List<DlgProgressType> mTmpDone = new List<DlgProgressType>();

    public Progress GetProgress(DlgProgressType type)
    {
        Progress p;
        mProgresses.TryGetValue(type, out p);
        return p;
    }

    /// <summary>
    /// A start part way lets a bar resume; a start at or past totalTime is removed on the next
    /// Tick.
    /// </summary>
    public void Show(DlgProgressType type, float startTime, float totalTime, string text = null, bool showTime = true, bool cancelable = false)
    {
        Progress p = new Progress();
        p.CurTime = startTime;
        p.TotalTime = totalTime;
        p.Text = text;
        p.ShowTime = showTime;
        p.Cancelable = cancelable;
        mProgresses[type] = p;
    }

    public void Show(DlgProgressType type, float startTime, float totalTime, bool showTime, bool cancelable)
    {
        Show(type, startTime, totalTime, null, showTime, cancelable);
    }

    public void Hide(DlgProgressType type)
    {
        mProgresses.Remove(type);
    }

    public void Tick(uint deltime)
    {
        mTmpDone.Clear();
        foreach (KeyValuePair<DlgProgressType, Progress> pair in mProgresses)
        {
            // deltime is in milliseconds: a tick of 500 adds 0.5 s, so a bar shown at 0 with a
            // total of 2 ends on the fourth such tick.
            pair.Value.CurTime += deltime * 0.001f;
            if (pair.Value.CurTime >= pair.Value.TotalTime)
                mTmpDone.Add(pair.Key);
        }
        // Finished kinds are removed after the loop, because changing the dictionary while
        // enumerating it throws.
        for (int i = 0; i < mTmpDone.Count; i++)
        {
            mProgresses.Remove(mTmpDone[i]);
        }
    }
}
