/*
 * Hosts the debug overlay panels as a Unity MonoBehaviour. It keeps one instance per ProfilerType
 * in a dictionary, forwards Update and OnGUI only to panels whose Show flag is set, and owns the
 * static layout cursor the panels share. OnGUI resets that cursor to the top-left start on every
 * GUI pass. Each visible panel then draws at the cursor and moves it down, or over into a new
 * column.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Profiling;



public class UEProfiler : MonoBehaviour {

    public const int DISP_FONT_SIZE = 16;
    public const int DISP_START_POS_X = 10;
    public const int DISP_START_POS_Y = 10;
    public const int DISP_COLUME_WIDTH = 300;
    public const int DISP_LINE_HEIGHT = 20;

    /// <summary>
    /// The shared cursor for drawing: panels read it to place labels and write it to move past what
    /// they drew.
    /// </summary>
    public static int mCurDispPosX;
    public static int mCurDispPosY;
    /// <summary>
    /// Set in Start, so Get returns null before this component has started.
    /// </summary>
    private static UEProfiler mInstance = null;

    public static UEProfiler Get(){
        return mInstance;
    }

    public static int GetFontSize()
    {
        return DISP_FONT_SIZE;
    }

    public static int GetDispStartPosX()
    {
        return DISP_START_POS_X;
    }

    public static int GetDispStartPosY()
    {
        return DISP_START_POS_Y;
    }

    public static int GetDispColumWidth()
    {
        return DISP_COLUME_WIDTH;
    }

    public static int GetDispLineHeight()
    {
        return DISP_LINE_HEIGHT;
    }

    /// <summary>
    /// One panel per ProfilerType; each panel's Show starts false until SwitchShowProfiler toggles
    /// it.
    /// </summary>
    Dictionary<ProfilerType, UEProfilerBase> mDictProfiler = new Dictionary<ProfilerType, UEProfilerBase>();


        // Use this for initialization
    void Start () 
    {
        // Panels are created only when the platform's debug setting is on; otherwise the component
        // disables itself and Unity stops calling its Update and OnGUI.
        mInstance = this;

        if (UEPlatform.Platform.UseDebugSet)
        {
            this.enabled = true;
            InitProfiler();
        }
        else
        {
            this.enabled = false;
        }
    }
  
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this must run only once.
    /// </summary>
    void InitProfiler()
    {
        mDictProfiler.Add(ProfilerType.FPS, new UEFPSProfiler());
        mDictProfiler.Add(ProfilerType.STAT, new UEStatProfiler());
        mDictProfiler.Add(ProfilerType.INFO, new UEInfoProfiler());
        mDictProfiler.Add(ProfilerType.GESTURE, new UEGestureProfiler());
        mDictProfiler.Add(ProfilerType.ASSET, new UEAssetProfiler());
        mDictProfiler.Add(ProfilerType.LOG, new UELogProfiler());
        mDictProfiler.Add(ProfilerType.SCNINFO, new UEScnInfoProfiler());
        mDictProfiler.Add(ProfilerType.ENTITY_STAT, new UEEntityStatProfiler());
    }
    void Update () 
    {
        Dictionary<ProfilerType, UEProfilerBase>.Enumerator it = mDictProfiler.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value.Show)
            {
                it.Current.Value.Update();
            }
        }
    }

    /// <summary>
    /// Returns null for a type that was never registered, including every type when debug mode is
    /// off.
    /// </summary>
    public UEProfilerBase GetProfiler(ProfilerType type)
    {
        UEProfilerBase profiler = null;
        mDictProfiler.TryGetValue(type, out profiler);
        return profiler;
    }


    /// <summary>
    /// Flips visibility; an unregistered type is ignored.
    /// </summary>
    public void SwitchShowProfiler(ProfilerType type)
    {
        UEProfilerBase profiler = null;
        mDictProfiler.TryGetValue(type, out profiler);
        if (profiler != null)
        {
            profiler.Show = !profiler.Show;
        }
    }

    void OnGUI()
    {
        // Resetting here gives every GUI pass the same starting point, so the panels' offsets do
        // not build up from frame to frame.
        mCurDispPosX = DISP_START_POS_X;
        mCurDispPosY = DISP_START_POS_Y;

        Dictionary<ProfilerType, UEProfilerBase>.Enumerator it = mDictProfiler.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value != null && it.Current.Value.Show)
            {
                it.Current.Value.OnGUI();
            }
        }
    }
}
