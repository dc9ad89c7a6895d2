using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The water marks drawn over screenshots: a camera for each kind (fixed, following the view, for
/// sharing), made when the server first tells the time, and where screenshots are written. A
/// screenshot asked for is taken on the next tick.
/// </summary>
public static class UEWaterMark
{
    private static readonly Dictionary<UEWaterMarkType, Camera> sCameras = new Dictionary<UEWaterMarkType, Camera>();
    private static UEScreenShotParam sPending;

    public static string ScreenShotPath
    {
        get { return Application.persistentDataPath + "/ScreenShot"; }
    }

    private static void Create(UEWaterMarkType type, string name)
    {
        if (sCameras.ContainsKey(type))
            return;
        GameObject go = new GameObject(name);
        Camera cam = go.AddComponent<Camera>();
        cam.enabled = false;
        sCameras[type] = cam;
    }

    public static void CreateWaterMarkFlex(string name)
    {
        Create(UEWaterMarkType.WMT_FLEX, name);
    }

    public static void CreateWaterMarkFixed()
    {
        Create(UEWaterMarkType.WMT_FIXED, "Water Mark Fixed");
    }

    public static void CreateWaterMarkShare()
    {
        Create(UEWaterMarkType.WMT_SHARE, "Water Mark Share");
    }

    public static Camera GetCamera(UEWaterMarkType type)
    {
        Camera cam;
        sCameras.TryGetValue(type, out cam);
        return cam;
    }

    public static void CheckScreenShot(uint deltime)
    {
        if (sPending == null)
            return;
        UEScreenShotParam param = sPending;
        sPending = null;
        UEUITools.CaptureCamera(param);
    }
}
