using UnityEngine;

/// <summary>
/// What a screenshot takes: which cameras render into it (scene, UI, and the water mark of its
/// kind), the part of the screen, and the file it is written to.
/// </summary>
public class UEScreenShotParam
{
    public Camera MainCamera;
    public Camera UICamera;
    public Rect ShotRect;
    public UEConfig.ScreenShotType ShotType;
    public UEWaterMarkType WMType;
    public string Shotfilename;
}
